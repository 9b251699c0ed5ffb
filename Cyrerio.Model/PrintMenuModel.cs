/*
 * Holds print settings and turns a page-range string into row indexes.
 */
using System.Collections.Generic;
using System.Linq;

using Cyrerio.Common.CommonEnum;

namespace Cyrerio.Model
{
    public class PrintMenuModel
    {
        public PrintMenuModel()
        {
        }

        public PrintRangeType PrintRangeType { get; set; }

        public int StartRowIndex { get; set; }

        public int MinRange { get => 1; }

        public int MaxRange { get; set; }

        public string PrintRange { get; set; } = string.Empty;

        private int _copies = 1;

        public int Copies 
        {
            get => _copies;
            set
            {
                // Values outside 1 to 99 are ignored, and the previous count stays.
                if (value >= 1 && value <= 99)
                {
                    _copies = value;
                }
            }
        }

        /// <summary>
        /// Splits PrintRange on commas, skips blank entries, expands dash ranges and shifts each
        /// 1-based number by StartRowIndex - 1, keeping input order and duplicates. Example:
        /// "1,3-5" with StartRowIndex 2 gives [2, 4, 5, 6]. Text that is not a 16-bit integer
        /// throws.
        /// </summary>
        public int[] GetPrintableIndex()
        {
            var indexes = new List<int>();

            var printRanges = PrintRange.Split(',').Where(str => !string.IsNullOrWhiteSpace(str));
            foreach (var range in printRanges)
            {
                if (range.Contains("-"))
                {
                    foreach (var index in RangeToArray(range))
                    {
                        indexes.Add(System.Convert.ToInt16(index) - 1 + StartRowIndex);
                    }
                }
                else
                {
                    indexes.Add(System.Convert.ToInt16(range) - 1 + StartRowIndex);
                }
            }

            return indexes.ToArray();
        }

        /// <summary>
        /// Uses the parts before the first dash and after the last one, so "2-4" gives [2, 3, 4], a
        /// reversed range such as "5-3" gives nothing, and an empty side as in "3-" throws
        /// FormatException.
        /// </summary>
        private int[] RangeToArray(string rangeFormat)
        {
            var indexes = new List<int>();
            var ranges = rangeFormat.Split('-');

            short first = System.Convert.ToInt16(ranges.First());
            short last = System.Convert.ToInt16(ranges.Last());

            for (short i = first; i <= last; i++)
            {
                indexes.Add(i);
            }

            return indexes.ToArray();
        }
    }
}
