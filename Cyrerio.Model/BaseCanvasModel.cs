/*
 * Derives paper dimensions from the PaperType name and the orientation, then converts them to
 * printer pixels at 203 dpi and to short size labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyrerio.Common.Helper;

namespace Cyrerio.Model
{
    public abstract class BaseCanvasModel
    {
        public Orientation Orientation { get; set; }

        /// <summary>
        /// [width, height]
        /// </summary>
        private double[] SizeInPaperType => PaperType.ToString().Replace("P", string.Empty)
                                                                .Split('x')
                                                                .Select(size => Convert.ToDouble(size)).ToArray();

        /// <summary>
        /// printer pixel width
        /// </summary>
        public double PixelWidth => Math.Ceiling(UnitConverter.MmToInch(PaperWidth) * printerDpi);

        /// <summary>
        /// printer pixel height
        /// </summary>
        public double PixelHeight => Math.Ceiling(UnitConverter.MmToInch(PaperHeight) * printerDpi);

        /// <summary>
        /// For P72x48, parsing gives [72, 48]; Portrait returns the smaller value, 48, and
        /// Landscape the larger, 72. Equal sides, as in P72x72, give 72 either way.
        /// </summary>
        public double PaperWidth
        {
            get
            {
                var sizeInPaperType = this.SizeInPaperType;

                // PaperWidth is smaller than PaperHeight
                if (Orientation != Orientation.Landscape)
                {
                    return Math.Min(sizeInPaperType.First(), sizeInPaperType.Last());
                }

                return Math.Max(sizeInPaperType.First(), sizeInPaperType.Last());
            }
        }

        /// <summary>
        /// Mirrors PaperWidth: for P72x48, Landscape gives 48 and Portrait gives 72, so width and
        /// height always take opposite sides.
        /// </summary>
        public double PaperHeight
        {
            get
            {
                var sizeInPaperType = this.SizeInPaperType;

                // PaperHeight is smaller than PaperWidth
                if (Orientation != Orientation.Portrait)
                {
                    return Math.Min(sizeInPaperType.First(), sizeInPaperType.Last());
                }

                return Math.Max(sizeInPaperType.First(), sizeInPaperType.Last());
            }
        }

        public double PaperMargin { get; } = 4;

        private readonly double printerDpi = 203;

        public PaperType PaperType { get; set; } = PaperType.P72x48;

        public abstract LabelType LabelType { get; }

        public double StandardSize { get; } = 72;
        public IList<BaseLayerModel> Layers { get; set; }

        public IExcelData ExcelData { get; set; }

        protected BaseCanvasModel()
        {
        }

        /// <summary>
        /// Measures the paper in units of StandardSize divided by its rounded inch count. If
        /// MmToInch uses 25.4 mm per inch, 72 mm rounds to 3 inches, which gives 24 mm per unit, so
        /// landscape P72x48 yields "3x2" and P72x20 yields "3x1" because 20/24 rounds up.
        /// </summary>
        public string GetInchInfo()
        {
            var inches = Convert.ToInt32(Math.Round(UnitConverter.MmToInch(StandardSize)));
            var mmPerInch = Convert.ToInt32(StandardSize / inches);

            return $"{Math.Round(PaperWidth / mmPerInch)}x{Math.Round(PaperHeight / mmPerInch)}";
        }

        public string GetPaperInfo() => $"{GetInchInfo()} ({PaperWidth}mm x {PaperHeight}mm)";
    }
}
