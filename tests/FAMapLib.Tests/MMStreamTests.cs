/*
 * Tests MMStream on text map files. Each test writes a temporary file, builds an MMStream on that
 * path, deletes the file, and only then asserts on Map. The cases are a full read, a
 * write-then-read round trip, and a file without the textFormat first line.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace FAMapLib.Tests {
    public class MMStreamTests {
        [Fact]
        public void ReadsMMFile() {
            List<string> lines = new List<string> { "textFormat", "map desert", "layer day2.LAY 0", "clouds 0", "wind 90 12", "view 100 200 300", "sides4" };
            // Adds the 64 tab-indented side lines that follow sides4, with $80 on the first and
            // last and $0 between. The assertions below pin the result to Sides[1] true and
            // Sides[0] and Sides[63] false.
            for (int z = 0; z < 64; z++) {
                lines.Add(z == 0 || z == 63 ? "\t$80" : "\t$0");
            }
            // The time and historicalera lines sit between object lines, so they must still be
            // picked up there. Each tmap line gives x, y, texture index and rotation, and the last
            // one has rotation 7.
            lines.AddRange(new[] { "object tank 10 20", "time 14 30", "object house 5 5", "historicalera 2", "object tree 1 1",
                "tmap 0 0 17 1", "tmap 1 0 18 3", "tmap 2 0 19 7" });
            // GetTempFileName creates an empty file, which WriteAllLines then overwrites.
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            MMMap map = new MMStream(path).Map;
            // The file is deleted straight after the constructor, so the map must already be fully
            // read by then.
            File.Delete(path);

            Assert.Equal("desert", map.Terrain);
            Assert.Equal(90, map.WindDirection);
            Assert.Equal(12, map.WindSpeed);
            Assert.Equal(new[] { 100, 200, 300 }, new[] { map.CenterX, map.CenterY, map.CenterZ });
            Assert.False(map.Sides[0]);
            Assert.True(map.Sides[1]);
            Assert.False(map.Sides[63]);
            Assert.Equal(14, map.Hours);
            Assert.Equal(30, map.Minutes);
            Assert.Equal(2, map.HistoricalEra);
            Assert.Equal(3, map.MMTiles.Count);
            Assert.Equal(new[] { 0, 0, 17, 1 }, new[] { map.MMTiles[0].X, map.MMTiles[0].Y, map.MMTiles[0].TextureIndex, map.MMTiles[0].Rotation });
            Assert.Equal(3, map.MMTiles[1].Rotation);
            // a rotation outside 0 to 3 becomes 0
            Assert.Equal(new[] { 2, 19, 0 }, new[] { map.MMTiles[2].X, map.MMTiles[2].TextureIndex, map.MMTiles[2].Rotation });
        }

        [Fact]
        public void WrittenMapReadsBack() {
            MMMap map = new MMMap();
            map.Terrain = "arctic";
            map.WindDirection = 45;
            map.WindSpeed = 3;
            map.Sides[2] = true;
            map.Sides[40] = true;
            map.Hours = 6;
            map.Minutes = 15;
            map.HistoricalEra = 1;
            map.MMTiles = new List<MMTile> { new MMTile(4, 5, 6, 2), new MMTile(7, 8, 9, 0) };
            string path = Path.GetTempFileName();
            // The constructor with a map writes the file; the one with only a path reads it back.
            new MMStream(path, map);
            MMMap read = new MMStream(path).Map;
            File.Delete(path);

            Assert.Equal(map.Sides, read.Sides);
            Assert.Equal(new[] { 6, 15, 1 }, new[] { read.Hours, read.Minutes, read.HistoricalEra });
            Assert.Equal(2, read.MMTiles.Count);
            Assert.Equal(new[] { 4, 5, 6, 2 }, new[] { read.MMTiles[0].X, read.MMTiles[0].Y, read.MMTiles[0].TextureIndex, read.MMTiles[0].Rotation });
            Assert.Equal(new[] { 7, 8, 9, 0 }, new[] { read.MMTiles[1].X, read.MMTiles[1].Y, read.MMTiles[1].TextureIndex, read.MMTiles[1].Rotation });
        }

        [Fact]
        public void FileWithoutTextFormatHasNoTiles() {
            string path = Path.GetTempFileName();
            // The first line is not textFormat, so the tmap line is ignored and MMTiles is
            // expected to stay null.
            File.WriteAllLines(path, new[] { "map desert", "tmap 0 0 1 0" });
            MMMap map = new MMStream(path).Map;
            File.Delete(path);

            Assert.Null(map.MMTiles);
        }
    }
}
