/*
 * Each dialog test opens memo "a", adds a barcode or QR layer and double-clicks it. A callback
 * then works the barcode dialog, while any message window is answered with _yes. The checks read
 * the layer's type, data, caption visibility or error-correction level afterwards. The drop tests
 * instead open a memo whose sheet holds one cell and drop column 0 onto a CODE39 layer, confirming
 * every question.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Model;
using Cyrerio.ViewModel;
using Cyrerio.ViewModel.Message;
using Xunit;

namespace Cyrerio.Tests
{
    /// <summary>The barcode settings dialog, and the checks on data given to a barcode.</summary>
    public class BarcodeTests : AppTest
    {
        /// <summary>
        /// The answer given to message windows during Edit; false unless a test sets it.
        /// </summary>
        private bool _yes;

        /// <summary>Double-clicks a new barcode layer; the user works the dialog and answers its questions with _yes.</summary>
        private BarcodeContainerLayerViewModel Edit(LayerType type, Action<ImportBarcodeDialogWindowViewModel> user)
        {
            Open("a");
            AddLayer(type);
            // The handler is set after AddLayer, so only dialogs raised by the double-click go
            // through it.
            TestHost.OnShowDialog = window =>
            {
                if (window is ImportBarcodeDialogWindowViewModel dialog) user(dialog);
                else Answer((MessageWindowViewModel)window, _yes);
            };
            // Memo "a" opens with no layers, so the added layer is the only one; both
            // LayerType.Barcode and LayerType.QRCode give a BarcodeContainerLayerViewModel here.
            var layer = (BarcodeContainerLayerViewModel)Canvas.Layers.Single();
            layer.OnMouseDoubleClickCommand.Execute(new Ev());
            return layer;
        }

        private static void Choose(ImportBarcodeDialogWindowViewModel dialog, BarcodeType type)
            => dialog.BarcodeKindsMenuView.Barcode1Ds.Concat(dialog.BarcodeKindsMenuView.Barcode2Ds).Single(item => item.Type == type).OnSelectionCommand.Execute(null);

        [Fact]
        public void TheDialogAppliesTypeDataCutToItsMaximumAndCaptionUndoably()
        {
            var layer = Edit(LayerType.Barcode, dialog =>
            {
                Choose(dialog, BarcodeType.CODE39);
                // CODE39 is chosen before typing, so 30 characters arrive: "AB-12" plus 25 threes.
                dialog.InputBarcodeDataMenuView.OnTextChangedCommand.Execute("AB-12" + new string('3', 25));
                dialog.BarcodeOptionMenuView.BarcodeOptionMenus.OfType<BaseBarcodeOptionMenuViewModel>().Single(menu => menu.IsSelected).OnCheckedChangedCommand.Execute(false);
                dialog.InputBarcodeDataMenuView.OnApplyCommand.Execute(null);
            });

            // 25 characters are kept, "AB-12" plus 20 threes, even though _yes is false.
            Assert.Equal((BarcodeType.CODE39, "AB-12" + new string('3', 20), false), (layer.Type, layer.Data, layer.GetBarcodeLayerModel().IsCaptionVisible));
            Undo();
            // The values after undo are the defaults of a new barcode layer: CODE128, empty data
            // and the caption shown.
            Assert.Equal((BarcodeType.CODE128, "", true), (layer.Type, layer.Data, layer.GetBarcodeLayerModel().IsCaptionVisible));
        }

        [Fact]
        public void TheDialogAppliesQRCodeDataAndErrorCorrection()
        {
            var layer = Edit(LayerType.QRCode, dialog =>
            {
                dialog.InputBarcodeDataMenuView.OnTextChangedCommand.Execute("안녕 QR");
                dialog.BarcodeOptionMenuView.BarcodeOptionMenus.OfType<BaseQRCodeOptionMenuViewModel>().Single(menu => menu.IsSelected).ECCLevel = ECCLevel.M;
                dialog.InputBarcodeDataMenuView.OnApplyCommand.Execute(null);
            });

            Assert.Equal(("안녕 QR", ECCLevel.M), (layer.Data, layer.GetQRCodeLayerModel().ECCLevel));
        }

        [Fact]
        public void TheDataBoxTakesTheCharactersOfTheChosenType()
        {
            var shown = new Dictionary<string, object>();
            Edit(LayerType.Barcode, dialog =>
            {
                var layer = dialog.InputBarcodeDataMenuView.BarcodeContainerLayer;
                // Stores the latest value of each changed property, read back by reflection, so
                // only the last change per name is checked.
                layer.PropertyChanged += (s, e) => shown[e.PropertyName] = layer.GetType().GetProperty(e.PropertyName).GetValue(layer);
                Choose(dialog, BarcodeType.QR);
            });

            Assert.Equal(new object[] { "", "All Characters" }, new[] { shown["RegexCharacters"], shown["AvailableCharacters"] });
        }

        [Theory]
        [InlineData(false, BarcodeType.QR, 30)]
        [InlineData(true, BarcodeType.CODE39, 25)]
        public void ATypeTooShortForTheDataAsksBeforeCuttingIt(bool cut, BarcodeType type, int length)
        {
            _yes = cut;
            // The 30 characters are typed while the layer is still a QR code; switching to CODE39,
            // with its 25-character maximum, then raises the question whether to cut the data.
            var layer = Edit(LayerType.QRCode, dialog =>
            {
                dialog.InputBarcodeDataMenuView.OnTextChangedCommand.Execute(new string('A', 30));
                Choose(dialog, BarcodeType.CODE39);
                dialog.InputBarcodeDataMenuView.OnApplyCommand.Execute(null);
            });

            Assert.EndsWith("데이터를 자르시겠습니까?", LastMessage.Message);
            // If refused, the type stays QR with all 30 characters; if accepted, it becomes CODE39
            // with 25.
            Assert.Equal((type, length), (layer.Type, layer.Data.Length));
        }

        [Theory]
        [InlineData("가나", "허용하지 않는 문자가 포함되어 있습니다", BarcodeType.CODE39, "")]
        [InlineData("A\u00A0B", "허용하지 않는 문자가 포함되어 있습니다", BarcodeType.CODE39, "")]
        [InlineData("B+$=", "잘못된 데이터 형식입니다. Code 128 로 변경하시겠습니까?", BarcodeType.CODE128, "B+$=")]
        [InlineData("A#B", "잘못된 데이터 형식입니다. Code 128 로 변경하시겠습니까?", BarcodeType.CODE128, "A#B")]
        [InlineData("ABCDEFGHIJKLMNOPQRSTUVWXYZ", "CODE39 의 데이터 길이는 25자가 최대입니다", BarcodeType.CODE39, "ABCDEFGHIJKLMNOPQRSTUVWXYZ")]
        public void ADroppedFieldIsCheckedAgainstTheBarcodeType(string value, string warning, BarcodeType type, string data)
        {
            var table = new DataTable();
            table.Columns.Add("A");
            table.Rows.Add(value);
            var model = NewModel(new BarcodeContainerLayerModel { Name = "B", Dimension = BarcodeDimension.OneD, BarcodeType = BarcodeType.CODE39 });
            model.ExcelData = new DataSheetModel { DataView = table.DefaultView, SelectedColumnsIndex = new[] { 0 } };
            // Sent directly rather than through Open, because the model needs ExcelData set before
            // it is opened.
            Main.MessengerInstance.Send(new OpenMemoMessage(new System.IO.FileInfo(MemoPath("a")), model));
            Reply(confirm: true);

            var layer = (BarcodeContainerLayerViewModel)Canvas.Layers.Single();
            // Data = 0 is the dropped column index, found through Ev's typed GetData.
            layer.OnDragAndDropCommand.Execute(new Ev { Data = 0 });

            Assert.StartsWith(warning, LastMessage.Message);
            // Refused characters leave the data empty. Accepting the Code 128 offer switches the
            // type and keeps the value. A 26-letter value only warns and keeps all 26 letters on
            // CODE39.
            Assert.Equal((type, data), (layer.Type, layer.Data));
        }
    }
}
