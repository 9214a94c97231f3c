/*
 * Runs the tile game on a grid 7 cells across and 10 down, plus an overflow line. A tap on a
 * column picks the same-coloured run at its last occupied cell, and a second tap pushes those
 * tiles into a column. match4 then clears a connected group of four or more at the last pushed
 * tile, and reSort removes tiles next to gaps. The board grows a new row 0 unless the push cleared
 * a group with row 0 still full. Any tile reaching the overflow line ends the game.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using DG.Tweening;

public class PushPlay : Gameplay
{
    public static float Tile_Size = 32;

    public enum ActionTag
    {
        pick = 0,
        push
    }
    public Map2D<Node<Tile>> map;
    public GameplayViewController gui_gameplay;
    public List<Tile> tile_cache;

    public ActionTag current_action;
	
	/// <summary>
	/// Decides which colours new tiles are drawn from, and how many pushes pass before the pool is
	/// rebuilt at a different size.
	/// </summary>
	public class PlayRule
	{
	    public List<Tile.ColorTag> pool_colors;
        public int push_count;
        public int max_count;
        public int mode;
		
        public PlayRule()
		{
		}

        public void init()
        {
            pool_colors = new List<Tile.ColorTag>();
            setColorPool();
        }

        public void reset()
        {
            push_count = 0;
            mode = 0;
            pool_colors.Clear();

            setColorPool();
        }

        /// <summary>
        /// Trace from reset (mode 0, 3 colours, max 3): after 3 pushes the pool is rebuilt at mode
        /// 0 and mode becomes 1; after 3 more it has 4 colours and max 4, mode 2; after 4 more, 5
        /// colours and max 5, mode 3; after 5 more, 6 colours, mode wraps to 0, max 3, then mode 1.
        /// </summary>
        public void push()
        {
            push_count++;

            if (push_count >= max_count)
            {
                pool_colors.Clear();
                setColorPool();
                push_count = 0;
                mode++;
            }
        }

        public void setColorPool()
        {
            List<Tile.ColorTag> wait = EnumExten.GetList<Tile.ColorTag>();

            // Pool size by mode: 0 gives 3, 1 gives 4, 2 gives 5, and anything higher gives 6, the
            // number of ColorTag values.
            int count = mode > 0 ? 4 : 3;
            count = mode > 1 ? 5 : count;
            count = mode > 2 ? 6 : count;

            // A mode above 2 wraps to 0 before max_count is derived, so that pool gets 6 colours
            // but lasts only 3 pushes.
            mode = mode > 2 ? 0 : mode;

            max_count = mode > 0 ? 4 : 3;
            max_count = mode > 1 ? 5 : max_count;
            max_count = mode > 2 ? 6 : max_count;

            for (int i = 0; i < count; i++)
            {
                pool_colors.Add(wait.PickUp());
            }
        }

        public Tile.ColorTag getColor()
        {
            return pool_colors.Pick();
        }
    }

    public PlayRule rule;

    public Callback onGameOver;
    public bool played = false;

    public PushPlay()
    {

    }

	public override void init ()
	{
		base.init ();

        // Row 7 and column 10 give 7 cells across and 10 down, and the array holds an 11th line
        // for overflow.
        map = new Map2D<Node<Tile>>(7, 10);

        float x = -(map.row * Tile_Size) / 2;
        float y = -5;
        for (int i = 0; i <= map.column; i++)
        {
            for (int j = 0; j < map.row; j++)
            {
                map[i, j] = new Node<Tile>();
                map[i, j].index = new Index2(j, i);
                map[i, j].position = new Vector2(x + j * Tile_Size + Tile_Size / 2, y + -i * Tile_Size - Tile_Size / 2);
            }
        }

        tile_cache = new List<Tile>();

        rule = new PlayRule();
        rule.init();
	}

    public void reset()
    {
        rule.reset();

        gui_gameplay.reset();

        // Clears every line, including the overflow one, destroying each tile's object.
        for (int i = 0; i <= map.column; i++)
        {
            for (int j = 0; j < map.row; j++)
            {
                if (null != map[i, j].element)
                    map[i, j].element.destroy();
                map[i, j].element = null;
            }
        }
    }

    public override void start()
    {
        base.start();

        reset();
        // An interstitial is shown only on later rounds, never the first, and another is fetched
        // right after it.
        if (played && Heyzap.HZInterstitialAd.IsAvailable())
        {
            Heyzap.HZInterstitialAd.Show();
            Heyzap.HZInterstitialAd.Fetch();
        }

        current_action = ActionTag.pick;
        // reset above clears onSelect, so the handler is held once however often a round starts.
        gui_gameplay.onSelect += handleSelect;

        for (int i = 0; i < 3; i++)
        {
            growUp();
        }

        gui_gameplay.playing = true;
        played = true;
    }

    public void shakeScreen()
    {
        AudioMgr.Get().playEffect("stack");

        // Completing any running punch first keeps punches from stacking when several tiles land.
        gui_gameplay.view.root.DOKill(true);

        gui_gameplay.view.root.DOPunchAnchorPos(new Vector2(2, 0), 0.6f, 10, 1f, false).OnComplete(
            () =>
            {
                gui_gameplay.view.root.anchoredPosition = Vector2.zero;
            }
        );
    }

    public void handleSelect(int x)
    {
        // Clears the visited flags so the search below can reach every cell.
        map.resetSearch();

        if (current_action == ActionTag.pick)
        {
            // Scans the tapped column from row 9 back toward row 0 and acts only on the first
            // occupied cell found.
            for (int i = map.column - 1; i >= 0; i--)
            {
                if (null != map[i, x].element)
                {
                    // Collects the chain of same-coloured tiles from that cell, stepping y by
                    // minus 1 toward row 0.
                    List<Node<Tile>> tiles = search(map[i, x], new Index2(0, -1));

                    if (tiles.Count > 0)
                    {
                        tile_cache.Clear();

                        for (int j = 0; j < tiles.Count; j++)
                        {
                            tile_cache.Add(tiles[j].element);

                            // Each picked tile drops 350 units below its cell, staggered by 0.05
                            // seconds per tile; its cell is emptied while the Tile object stays in
                            // tile_cache.
                            tiles[j].element.transform.DOAnchorPosY(tiles[j].position.y - 350, 0.4f, false)
                                .SetEase(Ease.InSine)
                                .SetDelay(j * 0.05f)
                                .OnStart(() =>
                                {
                                    AudioMgr.Get().playEffect("down");
                                });

                            tiles[j].element = null;
                        }

                        current_action = ActionTag.push;
                    }

                    // Input is turned off for the 0.4 seconds the drop lasts.
                    gui_gameplay.setOff();

                    Timer timer = new Timer().setTimer(0.4f).setComplete(gui_gameplay.setOn);
                    mgr_timer.push(timer);
                    break;
                }
            }
        }
        else if (current_action == ActionTag.push)
        {
            gui_gameplay.setOff();

            // Ends up as the last cell filled, where matching starts.
            Node<Tile> push_tail = null;

            // Each held tile goes to the first empty cell from row 0 down; a tile that finds the
            // column full after others were placed is destroyed.
            for (int i = 0; i < tile_cache.Count; i++)
            {
                for (int j = 0; j < map.column; j++)
                {
                    if (null == map[j, x].element)
                    {
                        map[j, x].element = tile_cache[i];
                        map[j, x].element.transform.setAnchoredPositionX(map[j, x].position.x);

                        map[j, x].element.transform.DOAnchorPosY(map[j, x].position.y, 0.3f)
                            .SetEase(Ease.InSine)
                            .SetDelay(i * 0.05f)
                            .OnComplete(shakeScreen);

                        push_tail = map[j, x];

                        break;
                    }
                }

                if (null != push_tail && push_tail.element != tile_cache[i])
                    tile_cache[i].destroy();
            }

            if (null != push_tail)
            {

                // Waits for the drop-in tweens: 0.4 seconds plus 0.05 per held tile, e.g. 0.55
                // seconds for three tiles.
                Timer timer = new Timer().setTimer(0.4f + tile_cache.Count * 0.05f).setComplete(() =>
                {
					match4(push_tail);
                });
                mgr_timer.push(timer);
                current_action = ActionTag.pick;

                gui_gameplay.hideGuide();
            }
            else
            {
                // The column was full: input comes back and the held tiles stay cached, with the
                // action still push.
                gui_gameplay.setOn();
            }
        }
    }

    public void match4(Node<Tile> start)
    {
        List<Node<Tile>> this_match = search(start, Index2.Up, Index2.Right, Index2.Down, Index2.Left);

        if (this_match.Count >= 4)
        {
            for (int i = 0; i < this_match.Count; i++)
            {
                this_match[i].element.destroy();
                this_match[i].element = null;

                gui_gameplay.addScore();
            }

            AudioMgr.Get().playEffect("destory");
            gui_gameplay.reflashScore();
        }

        // reSort runs after 0.3 seconds whether or not anything was cleared.
        Timer timer0 = new Timer().setTimer(0.3f).setComplete(reSort);
        this.mgr_timer.push(timer0);

        bool has_gap = false;

        for (int i = 0; i < map.row; i++)
        {
            if (null == map[0, i].element)
            {
                has_gap = true;
            }
        }

        // The board grows again unless this push cleared a group while row 0 stayed full; only in
        // that case is input restored without growth.
        if (this_match.Count < 4 || has_gap)
        {
            rule.push();

            Timer timer1 = new Timer().setTimer(0.65f).setComplete(growUp);
            this.mgr_timer.push(timer1);
        }
        else
        {
            Timer timer2 = new Timer().setTimer(0.3f).setComplete(gui_gameplay.setOn);
            this.mgr_timer.push(timer2);
        }
    }

    public void match()
    {
        map.resetSearch();

        List<Node<Tile>> wait = new List<Node<Tile>>();

        for (int i = 0; i < map.column; i++)
        {
            for (int j = 0; j < map.row; j++)
            {
                if (null == map[i, j].element
                 || map[i, j].searched)
                    continue;

                List<Node<Tile>> nodes = search(map[i, j], Index2.Up, Index2.Right, Index2.Down, Index2.Left);

                if (nodes.Count >= 4)
                {
                    wait.AddRange(nodes);
                }
            }
        }

        for (int i = 0; i < wait.Count; i++)
        {
            wait[i].element.destroy();
            wait[i].element = null;
        }

        // Queued groups are destroyed first, and reSort follows 0.1 seconds later.
        Timer timer0 = new Timer().setTimer(0.1f).setComplete(reSort);
        this.mgr_timer.push(timer0);
    }

    public void reSort()
    {
        // Visits each column's cells from row 0 onward and calls outFill at every empty cell.
        for (int i = 0; i < map.row; i++)
        {
            for (int j = 0; j < map.column; j++)
            {
                if (null == map[j, i].element)
                {
                    outFill(map[j, i]);
                }
            }
        }

        gui_gameplay.reflashScore();
    }

    /// <summary>
    /// Slides a tile into its empty index.down() neighbour and recurses, so it keeps moving until
    /// that neighbour is occupied or out of bounds.
    /// </summary>
    public void fill(Node<Tile> node)
    {
        Index2 down = node.index.down();
        if (map.hasIndex(down)
            && null == map[down].element)
        {
            map[down].element = node.element;

            node.element.obj.GetComponent<RectTransform>().DOKill();
            node.element.obj.GetComponent<RectTransform>().DOAnchorPosY(map[down].position.y, 0.3f);

            node.element = null;

            fill(map[down]);
        }
    }

    /// <summary>
    /// Removes the tile in the index.up() neighbour of an empty cell and continues from there, so
    /// the whole unbroken run on that side drops away, each tile adding score.
    /// </summary>
    public void outFill(Node<Tile> node)
    {
        Index2 up = node.index.up();
        if (map.hasIndex(up)
            && null != map[up].element)
        {
            // The Tile is destroyed only when its 0.4-second fall finishes, while the cell is
            // emptied at once.
            map[up].element.transform.DOAnchorPosY(map[up].position.y - 350, 0.4f).SetEase(Ease.InSine).OnComplete(map[up].element.destroy);

            map[up].element = null;

            gui_gameplay.addScore();

            outFill(map[up]);
        }
    }

    public List<Node<Tile>> search(Node<Tile> start, params Index2[] directions)
    {
        List<Node<Tile>> list = new List<Node<Tile>>();
        searcher(start, ref list, directions);
        return list;
    }

    /// <summary>
    /// Depth-first walk: a node is marked searched and added once, then each in-bounds, occupied
    /// neighbour in the given directions whose tile compares equal is walked. A start node already
    /// marked yields an empty list.
    /// </summary>
    public void searcher(Node<Tile> node, ref List<Node<Tile>> list, params Index2[] directions)
    {
        if (node.searched == true)
        {
            return;
        }

        node.searched = true;
        list.Add(node);

        for (int i = 0; i < directions.Length; i++)
        {
            Index2 goal = node.index + directions[i];

			if (map.hasIndex(goal) && null != map[goal].element)
			{
                if(node.element.compare(map[goal].element))
	            {
					searcher(map[goal], ref list, directions);
				}
			}
        }
    }

    public void growUp()
    {
        // Walks i from the overflow line back to row 1, moving each tile from its index.down()
        // neighbour into row i and emptying that neighbour, before row 0 is refilled.
        for (int i = map.column; i > 0; i--)
        {
            for (int j = 0; j < map.row; j++)
            {
                Index2 index = new Index2(j, i);

                if (map.hasIndex(index.down()) 
                    && null != map[index.down()].element)
                {
                    map[index].element = map[index.down()].element;
                    map[index.down()].element.transform.DOAnchorPosY(map[index].position.y, 0.2f);
                    map[index.down()].element = null;
                }
            }
        }

        for (int j = 0; j < map.row; j++)
        {
            map[0, j].element = Tile.Create(rule.getColor());
            UnityExten.AddChild(gui_gameplay.view.node_ground, map[0, j].element.obj);
            map[0, j].element.transform.localScale = Vector3.one;
            map[0, j].element.transform.anchoredPosition = map[0, j].position;
            // Starts each new tile at y 16 and slides it to row 0's y of -21 over 0.2 seconds.
            map[0, j].element.transform.setAnchoredPositionY(16);
            map[0, j].element.transform.DOAnchorPosY(map[0, j].position.y, 0.2f);
        }

        for (int i = 0; i < map.row; i++)
        {
            // Any tile moved into the overflow line ends the round, and input is not turned back
            // on.
            if (null != map[map.column, i].element)
            {
                gui_gameplay.gameover();
                AudioMgr.Get().playEffect("gameover");

                if (null != onGameOver)
                    onGameOver();

                return;
            }
        }

        Timer timer0 = new Timer().setTimer(0.2f).setComplete(gui_gameplay.setOn);
        this.mgr_timer.push(timer0);
    }
}
