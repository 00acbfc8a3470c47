/*
 * Base map state: width, height and a tile grid indexed [x, y]; T2Stream fills all three, MMStream
 * sets none.
 */
namespace FAMapLib {
	public class Map {
		private uint height;
		private uint width;
		private Tile[,] tiles;

		public uint Height {
			get {
				return height;
			} set {
				height = value;
			}
		}

		public uint Width {
			get {
				return width;
			} set {
				width = value;
			}
		}

		public Tile[,] Tiles {
			get {
				return tiles;
			} set {
				tiles = value;
			}
		}
	}
}
