/*
 * Holds one tile's box, created with the tile so tile_box starts non-null.
 */
namespace BRIRONIX.DocumentFactory.LTiff
{
    internal class T2P_TILE
    {
        public T2P_BOX tile_box = new T2P_BOX();

        public T2P_TILE() { ; }
    }
}
