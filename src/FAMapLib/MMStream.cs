/*
 * Converts between MMMap objects and the line-based text map format. Each constructor does all the
 * work at once: the path-only one parses the file into a new MMMap, and the path-plus-map one
 * writes that map out. The file is closed at the end of each. Import expects a fixed order:
 * header, then the map, layer, clouds, wind and view lines, then a 64-line sides4 block, then a
 * free region, then consecutive tmap lines. Export writes that same order.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace FAMapLib {
    public class MMStream {
        public MMMap map;
        private TextReader t;
        private TextWriter tw;

        public MMStream(string path) {
            Console.WriteLine("MMStream: File stream opened");
            FileInfo f = new FileInfo(path); 
            Console.WriteLine("MMStream: File stream opened for reading.");
            t = f.OpenText();
            import();
        }

        public MMStream(string path, MMMap output) {
            FileInfo f = new FileInfo(path); 
            this.map = output;
            Console.WriteLine("MMStream: File stream opened for writing.");
            tw = f.CreateText();
            export();
        }

        private void import() {
            String line = t.ReadLine();
            map = new MMMap();
            // The first line must be exactly textFormat; otherwise nothing more is read and the
            // map keeps its defaults.
            if (line.Equals("textFormat")) {
                // ok we're starting.  Process items in order.  Map name isn't useful here.
                line = t.ReadLine(); // Map, way 
                // Terrain is the second space-separated token, e.g. "map way" gives "way".
                map.Terrain = line.Split(' ')[1];
                // The layer and clouds lines are read only to move on; their values are not kept,
                // and export writes fixed ones in their place.
                line = t.ReadLine();
                // Layer day2.lay - we can ignore.
                line = t.ReadLine(); // cloud
                line = t.ReadLine(); // wind - settings stuff
                // Direction comes before speed, e.g. "wind 90 5" gives WindDirection 90 and
                // WindSpeed 5; export writes them in the same order.
                map.WindDirection = int.Parse(line.Split(' ')[1]);
                map.WindSpeed = int.Parse(line.Split(' ')[2]);
                line = t.ReadLine(); // view - settings
                map.CenterX = int.Parse(line.Split(' ')[1]);
                map.CenterY = int.Parse(line.Split(' ')[2]);
                map.CenterZ = int.Parse(line.Split(' ')[3]);
                line = t.ReadLine(); // sides4 - notes if the skirts of the map surround it fully (true) or exposes a hole (false)
                // If this line is not sides4, Sides keeps its default of all false, and the same
                // line goes on to the scan below.
                if (line.Contains("sides4")) {
                    line = t.ReadLine();
                    bool[] sides = new bool[64];
                    for (int z = 0; z < 64; z++) {
                        // Exactly 64 following lines are read as flags: false if the line contains
                        // $80, true for anything else such as $0.
                        if (line.Contains("$80")) {
                            sides[z] = false;
                        } else {
                            sides[z] = true;
                        }
                        // Reading at the end of each pass leaves line holding the first line after
                        // the block, which the scan below checks before it reads again.
                        line = t.ReadLine();
                    }

                    map.Sides = sides;
                    Console.WriteLine("MMStream: Finished Handling Sides...");
                } else {
                    // unexpected, panic!
                    Console.WriteLine("AAAAAH!!!!");
                }

                Console.WriteLine("MMStream: Finished with preamble, skipping map objects.");
                // Only lines before the first tmap line are scanned, and only those starting with
                // "time " or "historicalera " are used.
                while (line != null && !line.Contains("tmap")) {
                    if (line.StartsWith("time ")) {
                        map.Hours = int.Parse(line.Split(' ')[1]);
                        map.Minutes = int.Parse(line.Split(' ')[2]);
                    } else if (line.StartsWith("historicalera ")) {
                        map.HistoricalEra = int.Parse(line.Split(' ')[1]);
                    }
                    line = t.ReadLine();
                }

                Console.WriteLine("MMStream: Starting with tmap entries");
                List<MMTile> tilelist = new List<MMTile>();
                // Tokens are x, y, texture, rotation, e.g. "tmap 3 7 12 2" gives X 3, Y 7,
                // TextureIndex 12, Rotation 2. A rotation outside 0 to 3 becomes 0, and the first
                // line without tmap ends reading.
                while (line != null && line.Contains("tmap")) {
                    tilelist.Add(new MMTile(int.Parse(line.Split(' ')[1]), int.Parse(line.Split(' ')[2]), int.Parse(line.Split(' ')[3]), int.Parse(line.Split(' ')[4])));
                    line = t.ReadLine();
                }
                map.MMTiles = tilelist;
                
            } else {
                Console.WriteLine("This file does not appear to be in MM format, requires \"textFormat\" magic cookie.");
            }
            t.Close();
        }

        private void export() {
            tw.WriteLine("textFormat");
            tw.WriteLine("map " + map.Terrain);
            // Export a lightly changed back to what's pretty much standard.
            tw.WriteLine("layer day2.LAY 0");
            tw.WriteLine("clouds 0");
            tw.WriteLine("wind " + map.WindDirection + " " + map.WindSpeed);
            tw.WriteLine("view " + map.CenterX + " " + map.CenterY + " " + map.CenterZ);
            tw.WriteLine("sides4");
            bool[] sides = map.Sides;
            // Each flag becomes a tab-indented line, $80 for false and $0 for true, which import
            // turns back into the same values.
            for (int x = 0; x < 64; x++) {
                if (!sides[x]) {
                    tw.WriteLine("\t$80");
                } else {
                    tw.WriteLine("\t$0");
                }
            }

            // Time and era must come before the tmap lines because import looks for them only
            // ahead of the first tmap line.
            tw.WriteLine("time " + map.Hours + " " + map.Minutes);
            
            tw.WriteLine("historicalera " + map.HistoricalEra);
            
            List<MMTile> tilelist = map.MMTiles; 
            for (int x = 0; x < tilelist.Count; x++) {
                tw.WriteLine("tmap " + tilelist[x].X + " " + tilelist[x].Y + " " + tilelist[x].TextureIndex + " " + tilelist[x].Rotation);
            }
            Console.WriteLine("MMStream: Finished Exporting MM.");
            tw.Close();

        }

        public MMMap Map {
            get {
                return map;
            } set {
                this.map = value;
            }
        }

    }
}
