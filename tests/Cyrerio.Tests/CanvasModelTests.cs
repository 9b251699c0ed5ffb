/*
 * Checks paper size and pixel size per orientation, the IndexOf extension, and that
 * GuidManager.Clear forgets a registered Guid.
 */
using System;
using System.Linq;
using Cyrerio.Common;
using Cyrerio.Model;
using Xunit;

namespace Cyrerio.Tests
{
    public class CanvasModelTests
    {
        [Theory]
        [InlineData(Orientation.Portrait, 48, 72, 384, 576, "2x3 (48mm x 72mm)")]
        [InlineData(Orientation.Landscape, 72, 48, 576, 384, "3x2 (72mm x 48mm)")]
        public void PaperTypeAndOrientationGiveTheLabelSize(Orientation orientation, double width, double height, double pixelWidth, double pixelHeight, string info)
        {
            // Both cases give 8 pixels per millimetre: 72 mm is 576 px and 48 mm is 384 px.
            var model = new CanvasModel { PaperType = PaperType.P72x48, Orientation = orientation };

            Assert.Equal(width, model.PaperWidth);
            Assert.Equal(height, model.PaperHeight);
            Assert.Equal(pixelWidth, model.PixelWidth);
            Assert.Equal(pixelHeight, model.PixelHeight);
            Assert.Equal(info, model.GetPaperInfo());
        }

        [Fact]
        public void IndexOfGivesTheFirstMatchOrMinusOne()
        {
            var names = new[] { "a", "b", "b" };

            // Two entries match "b"; the first, at index 1, is the one returned.
            Assert.Equal(1, names.IndexOf(name => name == "b"));
            Assert.Equal(-1, names.IndexOf(name => name == "c"));
        }

        [Fact]
        public void GuidManagerClearsAKeyAndLeavesAKeyNeverUsedAlone()
        {
            var guid = Guid.NewGuid();
            GuidManager.Register("layers", guid);
            GuidManager.Clear("layers");
            // Clearing a key never registered must not throw, or the test fails here.
            GuidManager.Clear("never used");

            Assert.False(GuidManager.IsContains("layers", guid));
        }
    }
}
