/*
 * Covers the print preview and print menu of an open memo. Edits and undo must redraw the preview
 * thumbnail, and the printer list follows device changes. Printed labels are recorded in
 * TestHost.Printed, and the first value of each label is compared. Without data every label
 * carries -1, while with a sheet each chosen row is printed in the chosen number of copies.
 */
using System.Linq;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Common.Properties;
using Cyrerio.Model;
using Cyrerio.ViewModel;
using Xunit;

namespace Cyrerio.Tests
{
    /// <summary>Print preview, printer and printing.</summary>
    public class PrintTests : AppTest
    {
        private PrintMenuViewModel Print => Editor.PrintMenuView;

        [Fact]
        public void EveryEditRedrawsThePreview()
        {
            Open("a");
            var preview = Editor.PrintPreviewMenuView.MemoThumbnails.Single();
            // The expected preview bytes follow the layer count: 0 on open, 2 after two additions
            // and 1 after one undo.
            Assert.Equal(new byte[] { 0 }, preview.Bytes);

            AddLayer(LayerType.Text);
            AddLayer(LayerType.Barcode);
            Assert.Equal(new byte[] { 2 }, preview.Bytes);
            Undo();
            Assert.Equal(new byte[] { 1 }, preview.Bytes);
        }

        [Fact]
        public void WithNoPrinterOnlineNoneCanBeChosenNorPrinted()
        {
            Open("a");
            Main.OnDeviceChangedCommand.Execute(null);
            // With no printer online, selecting this name leaves the selection empty and printing
            // disabled.
            Print.OnPrinterSelectionChangedCommand.Execute("cyrerio MIP-001");

            Assert.Empty(Print.PrinterList);
            Assert.Equal(string.Empty, Print.SelectedPrinterName);
            Assert.False(Print.IsCanPrint);
        }

        [Fact]
        public void AMemoWithoutDataPrintsOneLabelPerCopy()
        {
            Open("a");
            Print.OnCopiesChanged.Execute("3");
            Print.OnPrintCommand.Execute(null);

            // Three copies give three labels, each carrying -1 because the memo has no data.
            Assert.Equal(new[] { -1, -1, -1 }, TestHost.Printed.Select(label => label[0]));

            // a printer that fails is reported, not taken for a printed label
            TestHost.PrinterFails = true;
            Print.OnPrintCommand.Execute(null);
            // A failing printer yields the Menu_Error message rather than an entry counted as
            // printed.
            Assert.Equal((Languages.Menu_Error, "인쇄하지 못했습니다"), (LastMessage.Title, LastMessage.Message));
        }

        [Fact]
        public void TheCopyToPrintKeepsItsLayersInItsModel()
        {
            var model = NewModel(new TextLayerModel { Name = "T" });
            var copy = new CanvasViewModel(model);

            // The view model's layer collection writes through to the model, so removing here
            // empties model.Layers.
            copy.Layers.RemoveAt(0);
            Assert.Empty(model.Layers);
        }

        [Fact]
        public void TheChosenRowsArePrintedEachInTheChosenCopies()
        {
            OpenPeople(new TextLayerModel { Name = "T", Text = "Kim", ColumnIndex = 1 });
            // With the All range type, the range text covers every row of the opened sheet, here
            // "1-3".
            Assert.Equal("1-3", Print.PrintRange);
            Print.OnPrintRangeTypeSelectionChangedCommand.Execute(PrintRangeType.Range);
            Print.PrintRange = "1, 3";
            Print.OnIncreaseCopiesButton.Execute(null);
            // Two chosen rows times two copies after the single increase give 4.
            Assert.Equal(4, Print.TotalCopies);

            Print.OnPrintCommand.Execute(null);
            // Each chosen row's copies are printed together before the next row.
            Assert.Equal(new[] { 2, 2, 4, 4 }, TestHost.Printed.Select(label => label[0]));
            Print.OnPrintRangeTypeSelectionChangedCommand.Execute(PrintRangeType.All);
            // Switching back to All resets the range text to cover every row.
            Assert.Equal("1-3", Print.PrintRange);
        }
    }
}
