/*
 * Holds the settings and tile list that MMStream reads from and writes to the text map format:
 * time of day, wind, view centre, era, terrain name, 64 side flags and tmap entries. It extends
 * Map but keeps its tiles in its own MMTile list, not the inherited grid. Every property is a
 * plain get/set with no checks.
 */
using System.Collections.Generic;

// This is the text map format used by a map editor,
// totally undocumented.
namespace FAMapLib {
	public class MMMap : Map {
		/// <summary>
		/// Starts as 64 false flags. MMStream's import replaces it only when a sides4 block is
		/// present. Export reads entries 0 to 63, so any array assigned here needs at least 64
		/// entries.
		/// </summary>
		private bool[] sides = new bool[64];
        private int hours, minutes;
        private int windspeed, winddirection;
        private int centerx, centery, centerz;

        private int historicalera;

        private string terrain;

        /// <summary>
        /// Stays null until assigned; MMStream's import sets it only when the textFormat header
        /// matches.
        /// </summary>
        private List<MMTile> tiledata;

        public int Hours {
            get {
                return hours;
            }

            set {
                hours = value;
            }
        }

        public int Minutes {
            get {
                return minutes;
            }

            set {
                minutes = value;
            }
        }

        public int WindSpeed {
            get {
                return windspeed;
            }

            set {
                windspeed = value;
            }
        }

        public int WindDirection {
            get {
                return winddirection;
            }

            set {
                winddirection = value;
            }
        }

        public int CenterX {
            get {
                return centerx;
            }

            set {
                centerx = value;
            }
        }

        public int CenterY {
            get {
                return centery;
            }

            set {
                centery = value;
            }
        }

        public int CenterZ {
            get {
                return centerz;
            }

            set {
                centerz = value;
            }
        }

        public bool[] Sides {
            get {
                return sides;
            }
            set {
                sides = value;
            }
        }

        public int HistoricalEra {
            get {
                return historicalera;
            }
            set {
                historicalera = value;
            }
        }

        public string Terrain {
            get {
                return terrain;
            }
            set {
                terrain = value;
            }
        }

        public List<MMTile> MMTiles {
            get {
                return tiledata;
            }
            set {
                tiledata = value;
            }
        }
	}
}
