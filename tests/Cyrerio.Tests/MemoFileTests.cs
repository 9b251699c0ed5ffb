/*
 * Round-trips a memo through the memo writer and reader. A canvas with text, image and barcode
 * layers plus attached sheet data is saved to the memo directory, read back, and compared value by
 * value. Unlike the other test classes, it does not derive from AppTest and starts TestHost itself
 * before using AppSettings or MemoManager.
 */
using System.Data;
using System.IO;
using System.Linq;
using Cyrerio.Common;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Common.Data;
using Cyrerio.Model;
using Cyrerio.ViewModel.Common;
using Xunit;

namespace Cyrerio.Tests
{
    public class MemoFileTests
    {
        [Fact]
        public void SavedMemoOpensWithTheSameLayersAndData()
        {
            TestHost.Start();
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("Kim");
            table.Rows.Add("Lee");
            var barcode = new BarcodeContainerLayerModel { Name = "Barcode 1", Dimension = BarcodeDimension.OneD, BarcodeType = BarcodeType.CODE39, Data = "AB-12", ColumnIndex = 0 };
            // The caption is hidden on the inner barcode layer so that the reload can show the
            // flag was written.
            barcode.GetBarcodeLayer().IsCaptionVisible = false;
            var model = new CanvasModel
            {
                PaperType = PaperType.P72x96,
                Orientation = Orientation.Landscape,
                ExcelData = new DataSheetModel { FilePath = "a.xlsx", SheetName = "Sheet1", DataView = table.DefaultView, SelectedColumnsIndex = new[] { 0 } },
                Layers = new BaseLayerModel[]
                {
                    new TextLayerModel { Name = "Text 1", X = 1.5, Text = "hello", Xaml = "<x/>", ColumnIndex = 0 },
                    new ImageLayerModel { Name = "Image 1", Angle = 90, Source = new byte[] { 1, 2, 3 }, CropArea = new Rect(1, 2, 3, 4) },
                    barcode,
                },
            };
            var file = new FileInfo(Path.Combine(AppSettings.Instance.MemoDirectory, "memo.nlb"));

            // The reader is created for the same file, and IsCanRead is checked before Model is
            // used.
            MemoManager.Instance.GetMemoWriter().Save(file, model);
            var reader = MemoManager.Instance.GetMemoReader(file);

            Assert.True(reader.IsCanRead);
            var opened = reader.Model;
            Assert.Equal(PaperType.P72x96, opened.PaperType);
            Assert.Equal(Orientation.Landscape, opened.Orientation);
            var text = Assert.IsType<TextLayerModel>(opened.Layers[0]);
            Assert.Equal(("Text 1", 1.5, "hello", "<x/>", 0), (text.Name, text.X, text.Text, text.Xaml, text.ColumnIndex));
            var image = Assert.IsType<ImageLayerModel>(opened.Layers[1]);
            Assert.Equal(new byte[] { 1, 2, 3 }, image.Source);
            // The angle and each of the crop rectangle's four values must survive the round trip.
            Assert.Equal((90.0, 1.0, 2.0, 3.0, 4.0), (image.Angle, image.CropArea.X, image.CropArea.Y, image.CropArea.Width, image.CropArea.Height));
            var openedBarcode = Assert.IsType<BarcodeContainerLayerModel>(opened.Layers[2]);
            Assert.Equal((BarcodeDimension.OneD, BarcodeType.CODE39, "AB-12", 0), (openedBarcode.Dimension, openedBarcode.BarcodeType, openedBarcode.Data, openedBarcode.ColumnIndex));
            Assert.False(openedBarcode.GetBarcodeLayer().IsCaptionVisible);
            // Rows 0 and 1 of column 0 come back in order, so the sheet's rows were stored with
            // the memo.
            Assert.Equal(new[] { "Kim", "Lee" }, Enumerable.Range(0, 2).Select(row => reader.ExcelData.GetData(row, 0)));
            Assert.Equal("Sheet1", reader.ExcelData.SheetName);
        }
    }
}
