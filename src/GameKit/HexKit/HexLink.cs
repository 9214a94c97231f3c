/*
 * Converts between hexagon grid coordinates and 2D positions. An Orientation holds a forward 2x2
 * matrix (f0 to f3) that maps axial q,r to unit-size pixel space, its inverse (b0 to b3), and the
 * angle of corner 0. A Layout pairs an Orientation with a per-axis size and an origin offset.
 * toPixel applies the forward matrix and toHex the inverse, while corners places six points around
 * a hex centre using HexCornerOffset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameKit.HexKit
{
    public struct Orientation
    {
        public readonly double f0;
        public readonly double f1;
        public readonly double f2;
        public readonly double f3;
        public readonly double b0;
        public readonly double b1;
        public readonly double b2;
        public readonly double b3;
        public readonly double start_angle; // in multiples of 60°

        public Orientation(double f0, double f1, double f2, double f3, double b0, double b1, double b2, double b3, double start_angle) {
            this.f0 = f0;
            this.f1 = f1;
            this.f2 = f2;
            this.f3 = f3;
            this.b0 = b0;
            this.b1 = b1;
            this.b2 = b2;
            this.b3 = b3;
            this.start_angle = start_angle;
        }
    }




    public struct Layout
    {
        public readonly Orientation orientation;
        public readonly Vector2 size;
        public readonly Vector2 origin;

        public Layout(Orientation orientation, Vector2 size, Vector2 origin){
            this.orientation = orientation;
            this.size = size; 
            this.origin = origin;
        }

        /// <summary>
        /// The b values are the inverse of the f values: for pointy, sqrt3 times sqrt3/3 plus
        /// sqrt3/2 times 0 gives 1. The start angle of 0.5 puts corner 0 at 30 degrees, and flat's
        /// 0 puts it at 0 degrees.
        /// </summary>
        public static Orientation pointy = new Orientation(Math.Sqrt(3.0), Math.Sqrt(3.0) / 2.0, 0.0, 3.0 / 2.0, 
        Math.Sqrt(3.0) / 3.0, -1.0 / 3.0, 0.0, 2.0 / 3.0, 0.5);

        public static Orientation flat = new Orientation(3.0 / 2.0, 0.0, Math.Sqrt(3.0) / 2.0, Math.Sqrt(3.0), 2.0 / 3.0, 0.0,
            -1.0 / 3.0, Math.Sqrt(3.0) / 3.0, 0.0);

        public Vector2 toPixel(Hex h){
            Orientation M = orientation;
            Vector2 size = this.size;
            Vector2 origin = this.origin;

            // Example with pointy, size (1,1) and origin (0,0): hex q=1, r=0 gives x = sqrt3,
            // about 1.732, and y = 0.
            float x = (float)(M.f0 * h.q + M.f1 * h.r) * size.x;
            float y = (float)(M.f2 * h.q + M.f3 * h.r) * size.y;
            return new Vector2(x + origin.x, y + origin.y);

        }

        public FractionalHex toHex(Vector2 p){
            Orientation M = orientation;

            // The origin shift and scale are undone before the inverse matrix is applied; pixel
            // (1.732, 0) under the same pointy layout gives q of about 1 and r = 0. The third
            // coordinate is set so that q + r + s = 0.
            Vector2 point = new Vector2((p.x - origin.x) / size.x, (p.y - origin.y) / size.y);
            double q = M.b0 * point.x + M.b1 * point.y;
            double r = M.b2 * point.x + M.b3 * point.y;
            return new FractionalHex(q, r, -q - r);
        }

        public static Vector2 HexCornerOffset(Layout layout, int corner){
            Orientation M = layout.orientation;
            Vector2 size = layout.size;

            // Corner i sits at (start_angle - i) sixths of a turn, so the angle decreases as i
            // grows; for flat, corner 1 is at -60 degrees.
            double angle = 2.0 * Math.PI * (M.start_angle - corner) / 6;
            return new Vector2(size.x * (float)Math.Cos(angle), size.y * (float)Math.Sin(angle));

        }

        /// <summary>
        /// Makes a new list of six points on every call; only the centre depends on h, while the
        /// offsets depend on the layout alone.
        /// </summary>
        public List<Vector2> corners(Hex h){
            List<Vector2> posi = new List<Vector2>();
            Vector2 center = toPixel(h);
            for (int i = 0; i < 6; i++) {
                Vector2 offset = HexCornerOffset(this, i);
                posi.Add(new Vector2(center.x + offset.x, center.y + offset.y));
            }
            return posi;
        }
    }
}
