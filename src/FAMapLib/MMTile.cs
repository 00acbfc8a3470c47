// Simple class oriented towards making a tile for storage in a map.
namespace FAMapLib {
    /// <summary>
    /// A tile for the text format that adds a texture index and a rotation limited to 0 to 3.
    /// </summary>
    public class MMTile : Tile {
        private int rotation;
        private int textureindex;

        public MMTile(int x, int y, int texture, int rot) : base(x, y) {
            this.X = x;
            this.Y = y;
            this.Rotation = rot;
            this.TextureIndex = texture;
        }

        public int TextureIndex {
            get {
                return textureindex;
            } set {
                textureindex = value;
            }
        }

        public int Rotation {
            get {
                return rotation;
            } set {
                // Values outside 0 to 3 are stored as 0, e.g. 5 or -1 both become 0.
                if (value <= 3 && value >= 0) {
                    rotation = value;
                } else {
                    rotation = 0;
                }
            }
        }
    }
}
