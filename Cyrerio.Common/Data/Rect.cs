/*
 * Immutable rectangle whose edges are derived from X, Y, Width and Height, and which converts to
 * and from a comma-separated text form.
 */
using System;
using System.Globalization;
using System.Linq;
using Cyrerio.Define.Data;

namespace Cyrerio.Common.Data
{
    /// <summary>
    /// 사각형 영역 ("X,Y,Width,Height" 문자열로 저장된다)
    /// </summary>
    public class Rect : IRect
    {
        public Rect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; }
        public double Y { get; }
        public double Width { get; }
        public double Height { get; }
        public double Left => X;
        public double Right => X + Width;
        public double Top => Y;
        public double Bottom => Y + Height;

        public override string ToString()
        {
            // Invariant culture keeps the decimal separator a dot, so a comma-decimal locale
            // cannot add extra commas; e.g. Rect(1.5, 2, 3, 4) gives "1.5,2,3,4".
            return string.Join(",", new[] { X, Y, Width, Height }.Select(value => value.ToString(CultureInfo.InvariantCulture)));
        }

        public static Rect Parse(string text)
        {
            // Expects four invariant-culture numbers in X,Y,Width,Height order; fewer than four
            // makes the indexing below throw, and extra values are ignored.
            var values = text.Split(',').Select(value => double.Parse(value, CultureInfo.InvariantCulture)).ToArray();
            return new Rect(values[0], values[1], values[2], values[3]);
        }
    }
}
