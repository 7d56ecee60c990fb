using UnityEngine;

namespace Helpers
{
    /// <summary>
    /// The map's tiles (Map.Tiles), looked up by the transform standing on a tile or by a world
    /// position. Cell (x, z) covers x..x+1 and z..z+1 on the ground; every position off the map
    /// answers one shared off-map tile (Rock: neither movable nor buildable).
    /// </summary>
    public class TileCollection
    {
        private readonly Tile[,] _tiles;
        private readonly Tile _offMap;

        public TileCollection(int width, int length)
        {
            _tiles = new Tile[width, length];
            for (int x = 0; x < width; x++)
            {
                for (int z = 0; z < length; z++)
                {
                    _tiles[x, z] = new Tile(x, z);
                }
            }
            _offMap = new Tile(-1, -1);
        }

        public Tile this[Transform t]
        {
            get { return this[t.position]; }
        }

        public Tile this[Vector3 position]
        {
            get { return this[Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.z)]; }
        }

        public Tile this[int x, int z]
        {
            get { return Contains(x, z) ? _tiles[x, z] : _offMap; }
        }

        public bool Contains(int x, int z)
        {
            return x >= 0 && z >= 0 && x < _tiles.GetLength(0) && z < _tiles.GetLength(1);
        }
    }
}
