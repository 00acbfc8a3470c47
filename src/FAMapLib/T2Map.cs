/*
 * Adds the map and image names that T2Stream keeps in its binary header.
 */
namespace FAMapLib {
	public class T2Map : Map {
		private string mapName;
		private string imageName;

		public string MapName {
			get {
				return mapName;
			} set {
				mapName = value;
			}
		}

		public string MapImage {
			get {
				return imageName;
			} set {
				imageName = value;
			}
		}
	}
}
