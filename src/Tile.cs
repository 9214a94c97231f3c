/*
 * Wraps one coloured tile's UI object. Create builds it from a prefab with a sprite named after
 * its colour, compare decides which tiles group together, and destroy removes the object.
 */
using UnityEngine;
using GameKit;
using UnityEngine.UI;

public class Tile : ICompare
{
    public enum ColorTag
    {
        blue = 0,
        green,
        grey,
        purple,
        red,
        yellow
    }

    public GameObject obj;
    public RectTransform transform;
    public ColorTag tag_color;

    public Tile()
    {
    }

    public bool compare(object other)
    {
        if (null == other)
            return false;

        // Only an object of exactly type Tile can match; null and other types compare false.
        if (other.GetType() == typeof(Tile))
        {
            Tile other_tile = other as Tile;
            return tag_color == other_tile.tag_color;
        }

        return false;
    }

    public void destroy()
    {
        if (null != this.obj)
        {
            UnityExten.Destroy(this.obj);
        }
        // obj is cleared, so a second call finds nothing left to destroy.
        this.obj = null;
    }

    public static Tile Create(ColorTag color)
    {
        Tile tile = new Tile();
        tile.tag_color = color;
        tile.obj = UnityExten.Instance(AssetsMgr.Get().cache.getObject("gameplay/NodeTile"));
        tile.transform = tile.obj.GetComponent<RectTransform>();
		// Top-centre anchoring makes PushPlay's cell positions, centred on x 0 and negative in y,
		// measure down from the parent's top edge.
		tile.transform.setAnchor(UIAnchor.TopCenter);
        // For ColorTag.red this looks up element_red in the gameplay atlas.
        string sprite_name = "element_" + color.ToString();

        tile.obj.GetComponent<Image>().sprite
            = AssetsMgr.Get().cache.getAtlas("Atlas/gameplay").GetSprite(sprite_name);

        return tile;
    }
}
