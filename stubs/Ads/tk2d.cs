// Stand-in for the 2D Toolkit plug-in: Main imports its tile map namespace and uses nothing from it.
// A namespace reaches another assembly only through a type, hence the empty internal one.
namespace tk2dRuntime.TileMap
{
    internal class Placeholder
    {
    }
}
