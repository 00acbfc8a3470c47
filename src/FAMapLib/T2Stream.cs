/*
 * Reads and writes the binary map format as a T2Map. The path-only constructor opens the file and
 * imports it at once; the path-plus-map constructor creates the file and exports that map. The
 * file is a fixed 149-byte little-endian header holding the names, width and height, followed by
 * three bytes per tile.
 */
using System;
using System.Text;
using System.IO;

namespace FAMapLib {
    public class T2Stream {
        private T2Map t2map;
        private BinaryReader br;
        private BinaryWriter bw;

        private FileStream fsi, fso;

        public T2Stream(string path) {
            Console.WriteLine("T2Stream: File stream opened");
            FileInfo file = new FileInfo(path);
            fsi = file.OpenRead();
            Console.WriteLine("T2Stream: File stream opened for reading.");
            br = new BinaryReader(fsi);
            import();
        }

        public T2Stream(string path, T2Map output) {
            Console.WriteLine("T2Stream: File stream opened");
            FileInfo file = new FileInfo(path);
            fso = file.Create();
            Console.WriteLine("T2Stream: File stream opened for writing.");
            bw = new BinaryWriter(fso);
            this.Map = output;
            export();
        }

        private void import() {
            t2map = new T2Map();

            // The four-byte tag is skipped without being checked; export writes BIT2 there.
            br.ReadBytes(4);

            ASCIIEncoding ascii = new ASCIIEncoding();
            // This is a fixed 80-byte ASCII field; Trim removes the zero padding. A 12-byte
            // image-name field follows.
            string mapname = ascii.GetString(br.ReadBytes(80)).Trim('\0');
            t2map.MapName = mapname;
            string mapimage = ascii.GetString(br.ReadBytes(12)).Trim('\0');
            t2map.MapImage = mapimage;

            // Ten 32-bit header values and one byte are skipped; export writes fixed constants for
            // them, not the values read.
            for (int i = 0; i < 10; i++) {
                br.ReadUInt32();
            }

            br.ReadByte();

            t2map.Width = br.ReadUInt32();
            t2map.Height = br.ReadUInt32();
            // The header is 4 + 80 + 12 + 40 + 1 + 4 + 4 + 4 = 149 bytes, so tiles start here and
            // the stored offset is not followed.
            br.ReadUInt32(); // offset of the tile data (149)

            // Each tile takes three bytes, and casting to ulong keeps the product from wrapping.
            // For example, width 100 and height 50 need 15000 bytes; a shorter remainder throws
            // before the grid is allocated.
            ulong tileBytes = (ulong) t2map.Width * t2map.Height * 3;
            long remaining = br.BaseStream.Length - br.BaseStream.Position;
            if (remaining < 0 || tileBytes > (ulong) remaining) {
                br.Close();
                throw new EndOfStreamException("T2Stream: tile data is shorter than the declared map size.");
            }

            t2map.Tiles = new T2Tile[t2map.Width, t2map.Height];

            // Tiles are stored x-major, all y for x 0 and then x 1, and export loops in the same
            // order.
            for (int x = 0; x < t2map.Width; x++) {
                for (int y = 0; y < t2map.Height; y++) {
                    byte color = br.ReadByte();
                    byte type = br.ReadByte();
                    byte height = br.ReadByte();
                    t2map.Tiles[x,y] = new T2Tile(x, y, color, type, height);
                }
            }
            br.Close();
        }

        private void export() {
            ASCIIEncoding ascii = new ASCIIEncoding();
            bw.Write(ascii.GetBytes("BIT2"));
            bw.Write(ascii.GetBytes(t2map.MapName));
            // Padding is 80 minus the name length, one ASCII byte per character. A name over 80
            // characters gives a negative size and the allocation throws; the image name must
            // likewise fit in 12.
            byte[] dummy = new byte[80 - t2map.MapName.Length];
            for (int position = 0; position < dummy.Length; position++)
            {
                dummy[position] = 0x00;
            }
            bw.Write(dummy);
            bw.Write(ascii.GetBytes(t2map.MapImage));
            dummy = new byte[12 - t2map.MapImage.Length];
            for (int position = 0; position < dummy.Length; position++)
            {
                dummy[position] = 0x00;
            }
            bw.Write(dummy);
            bw.Write((uint) 0);
            bw.Write((uint) 32);
            bw.Write((uint) 0);
            bw.Write((uint) 32);
            bw.Write((uint) 0);
            bw.Write((uint) 0);
            bw.Write((uint) 2048);
            bw.Write((uint) 8192);
            bw.Write((uint) 8192);
            bw.Write((uint) 50369792);
            bw.Write((byte) 0);
            bw.Write(t2map.Width);
            bw.Write(t2map.Height);
            bw.Write((uint) 149);
            
            Console.WriteLine(t2map.Width + " " + t2map.Height);
            for (int x = 0; x < t2map.Width; x++) {
                for (int y = 0; y < t2map.Height; y++) {
                    // Every cell within Width by Height must hold a T2Tile, or this cast throws.
                    T2Tile tile = (T2Tile) t2map.Tiles[x,y];
                    bw.Write(tile.Color);
                    bw.Write(tile.Type);
                    bw.Write(tile.Height);
                }
            }
            bw.Flush();
            bw.Close();
        }

        public T2Map Map {
            get {
                return t2map;
            }
            set {
                this.t2map = value;
            }
        }
    }
}
