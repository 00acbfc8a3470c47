// Simple class oriented towards making a tile for storage in a map.
namespace FAMapLib {
    /// <summary>
    /// Grid position. T2Stream sets X and Y to the tile's array indices.
    /// </summary>
    public class Tile {
        private int x;
        private int y;

        public Tile(int x, int y) {
            this.X = x;
            this.Y = y;
        }

        public int X {
            get {
                return x;
            } set {
                x = value;
            }
        }

        public int Y {
            get {
                return y;
            } set {
                y = value;
            }
        }
    }
}
