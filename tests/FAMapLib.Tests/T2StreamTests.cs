using System;
using System.IO;
using System.Text;
using Xunit;

namespace FAMapLib.Tests {
    public class T2StreamTests {
        [Fact]
        public void WrittenMapHasT2Layout() {
            T2Map map = new T2Map();
            map.MapName = "Hills";
            map.MapImage = "hills.bmp";
            map.Width = 2;
            map.Height = 3;
            map.Tiles = new T2Tile[2, 3];
            for (int x = 0; x < 2; x++) {
                for (int y = 0; y < 3; y++) {
                    map.Tiles[x, y] = new T2Tile(x, y, (byte) (10 * x + y), (byte) (100 + x), (byte) (200 + y));
                }
            }
            string path = Path.GetTempFileName();
            new T2Stream(path, map);
            byte[] b = File.ReadAllBytes(path);
            File.Delete(path);

            Assert.Equal(149 + 3 * 2 * 3, b.Length);
            Assert.Equal("BIT2", Encoding.ASCII.GetString(b, 0, 4));
            Assert.Equal("Hills", Encoding.ASCII.GetString(b, 4, 80).TrimEnd('\0'));
            Assert.Equal("hills.bmp", Encoding.ASCII.GetString(b, 84, 12).TrimEnd('\0'));
            Assert.Equal(2u, BitConverter.ToUInt32(b, 137));
            Assert.Equal(3u, BitConverter.ToUInt32(b, 141));
            Assert.Equal(149u, BitConverter.ToUInt32(b, 145));
            // x is the outer loop: tile [1,2] is the sixth, after [0,0..2] and [1,0..1]
            Assert.Equal(new byte[] { 12, 101, 202 }, b[(149 + 3 * 5)..]);
        }
    }
}
