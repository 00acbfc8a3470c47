/*
 * Holds the three bytes that T2Stream reads and writes for each grid cell: color, type and height,
 * in that file order. The constructor also passes x and y to Tile.
 */
using System;

namespace FAMapLib {
    public class T2Tile : Tile {
        byte color;
        byte type;
        byte height;

        public T2Tile(int x, int y, byte color, byte type, byte height) : base(x, y) {
            this.Color = color; this.Type = type; this.Height = height;
            this.X = x; this.Y = y;
        }

        public byte Color {
            get {
                return color;
            } set {
                color = value;
            }
        }
        
        public byte Type {
            get {
                return type;
            } set {
                type = value;
            }
        }

        public byte Height {
            get {
                return height;
            } set {
                height = value;
            }
        }
    }
}
