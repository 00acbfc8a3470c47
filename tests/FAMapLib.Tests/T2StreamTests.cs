/*
 * Checks T2Stream's binary layout. The layout is "BIT2", an 80-byte name, a 12-byte image name, 41
 * further header bytes, then width, height and tile-data offset as uint32. After the 149-byte
 * header come three bytes per tile, with x as the outer loop. One test writes a map and reads the
 * bytes at fixed offsets, another reads a hand-built file, and a third expects a throw when the
 * tile data is short.
 */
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
            // The array is indexed [x, y], so the width goes first.
            map.Tiles = new T2Tile[2, 3];
            for (int x = 0; x < 2; x++) {
                for (int y = 0; y < 3; y++) {
                    // The three byte arguments appear in the file in this order, and each value
                    // encodes x or y so every tile can be told apart.
                    map.Tiles[x, y] = new T2Tile(x, y, (byte) (10 * x + y), (byte) (100 + x), (byte) (200 + y));
                }
            }
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[500]); // a longer file is replaced, not left with its tail
            new T2Stream(path, map);
            byte[] b = File.ReadAllBytes(path);
            File.Delete(path);

            // The expected length is the 149-byte header plus 3 bytes for each of the 2 × 3 tiles,
            // which gives 167.
            Assert.Equal(149 + 3 * 2 * 3, b.Length);
            Assert.Equal("BIT2", Encoding.ASCII.GetString(b, 0, 4));
            Assert.Equal("Hills", Encoding.ASCII.GetString(b, 4, 80).TrimEnd('\0'));
            Assert.Equal("hills.bmp", Encoding.ASCII.GetString(b, 84, 12).TrimEnd('\0'));
            // 4 + 80 + 12 = 96, and the 41 header bytes bring this to 137. Width sits at 137,
            // height at 141, and the data offset at 145.
            Assert.Equal(2u, BitConverter.ToUInt32(b, 137));
            Assert.Equal(3u, BitConverter.ToUInt32(b, 141));
            Assert.Equal(149u, BitConverter.ToUInt32(b, 145));
            // x is the outer loop: tile [1,2] is the sixth, after [0,0..2] and [1,0..1]
            Assert.Equal(new byte[] { 12, 101, 202 }, b[(149 + 3 * 5)..]);
        }

        // Lays out a T2 file by hand in T2Stream's layout (the 41 bytes of header values left zero), then tileBytes bytes of tile data.
        private static string WriteT2File(uint width, uint height, int tileBytes) {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("BIT2"));
            w.Write(Encoding.ASCII.GetBytes("Desert".PadRight(80, '\0')));
            w.Write(Encoding.ASCII.GetBytes("desert.pcx".PadRight(12, '\0')));
            w.Write(new byte[41]);
            w.Write(width);
            w.Write(height);
            // 149 = 145 + 4, the first byte after this field, where the tile data starts.
            w.Write((uint) 149);
            for (int i = 0; i < tileBytes; i++) {
                w.Write((byte) i);
            }
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, ms.ToArray());
            return path;
        }

        [Fact]
        public void ReadsHeaderAndTiles() {
            // 3 × 2 tiles at 3 bytes each need 18 bytes; byte i holds the value i.
            string path = WriteT2File(3, 2, 18);
            T2Map map = new T2Stream(path).Map;
            File.Delete(path);

            Assert.Equal("Desert", map.MapName);
            Assert.Equal("desert.pcx", map.MapImage);
            Assert.Equal(3u, map.Width);
            Assert.Equal(2u, map.Height);
            T2Tile first = (T2Tile) map.Tiles[0, 0];
            Assert.Equal(new byte[] { 0, 1, 2 }, new[] { first.Color, first.Type, first.Height });
            // [1,0] follows [0,0] and [0,1]: its bytes are 6, 7, 8
            T2Tile tile = (T2Tile) map.Tiles[1, 0];
            Assert.Equal(new byte[] { 6, 7, 8 }, new[] { tile.Color, tile.Type, tile.Height });
            // Tile [2,1] is index 2 × 2 + 1 = 5, so it starts at byte 15.
            tile = (T2Tile) map.Tiles[2, 1];
            Assert.Equal(new byte[] { 15, 16, 17 }, new[] { tile.Color, tile.Type, tile.Height });
        }

        [Fact]
        public void ShortTileDataThrows() {
            // 17 bytes is one byte short of 18, so reading the last tile runs past the end of the
            // file inside the constructor.
            string path = WriteT2File(3, 2, 17);
            Assert.Throws<EndOfStreamException>(() => new T2Stream(path));
            File.Delete(path);
        }
    }
}
