/*
 * Picks the map kind from the first argument, reads INPUT into a T2Map or MMMap, prints a few of
 * its fields, then passes the same map object to a second stream built on OUTPUT, which writes it.
 * Returns 1 on a bad command line or an MM map without tiles, 0 otherwise.
 */
using System;
using FAMapLib;

// MapCopy t2|mm INPUT OUTPUT: reads a map with FAMapLib, prints what it holds and writes it out again.
namespace MapCopy {
    public class Program {
        public static int Main(string[] args) {
            // Exactly three arguments are required, and the first must be t2 or mm.
            if (args.Length != 3 || (args[0] != "t2" && args[0] != "mm")) {
                Console.WriteLine("Usage: MapCopy t2|mm INPUT OUTPUT");
                return 1;
            }

            if (args[0] == "t2") {
                T2Map map = new T2Stream(args[1]).Map;
                Console.WriteLine("T2 map: " + map.MapName + ", image " + map.MapImage + ", " + map.Width + " x " + map.Height);
                // The stream object is not kept; building it with a path and a map is what writes
                // the file.
                new T2Stream(args[2], map);
            } else {
                MMMap map = new MMStream(args[1]).Map;
                // This check runs before MMTiles.Count is printed. The tests expect a file without
                // a textFormat line to leave MMTiles null.
                if (map.MMTiles == null) {
                    return 1;
                }
                Console.WriteLine("MM map: terrain " + map.Terrain + ", wind " + map.WindDirection + " " + map.WindSpeed + ", " + map.MMTiles.Count + " tiles");
                new MMStream(args[2], map);
            }
            return 0;
        }
    }
}
