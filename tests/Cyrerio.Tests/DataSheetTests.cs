/*
 * Each test opens a memo with the people sheet, three data rows under the fields Id and Name. It
 * then drives the import wizard through TestHost.OnShowDialog, drops a field on a text layer,
 * unloads the data or steps through the print-preview rows. The checks read the fields, text layer
 * values, print range and undo history that result.
 */
using System.Collections.Generic;
using System.Linq;
using Cyrerio.Model;
using Cyrerio.ViewModel;
using Xunit;

namespace Cyrerio.Tests
{
    /// <summary>
    /// The data sheet. Reading a sheet from an Excel file (a new import, another sheet, a reload) goes through
    /// Excel.Services, which ends in Marshal.ReleaseComObject and so cannot run here: the wizard is walked on data already read.
    /// </summary>
    public class DataSheetTests : AppTest
    {
        /// <summary>
        /// The memo's first layer, cast to a text layer; it throws if that layer is of another
        /// kind.
        /// </summary>
        private TextLayerViewModel Text => (TextLayerViewModel)Canvas.Layers[0];

        [Fact]
        public void TheReopenedWizardWalksItsStepsAndAttachesTheChosenFieldsAndRows()
        {
            OpenPeople();
            TestHost.OnShowDialog = window =>
            {
                var dialog = (ImportDataSheetDialogWindowViewModel)window;
                var wizard = dialog.ExcelDataProcessorView;
                // The wizard reopens at the saved SelectDataFieldRange step, and two steps back
                // reach ChooseRow.
                wizard.OnPreviousStepCommand.Execute(null);
                wizard.OnPreviousStepCommand.Execute(null);
                // The Korean text is the "reload file" label shown at that step.
                Assert.Equal((ImportDataStep.ChooseRow, "파일 다시 불러오기"), (wizard.Step, wizard.PreviousStepDescription));
                dialog.ExcelView.OnRadioButtonCheckedCommand.Execute(1);
                wizard.OnNextStepCommand.Execute(null);
                var raised = new List<string>();
                wizard.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
                // Editing the column list in place must still refresh the next-step label, checked
                // right after.
                dialog.ExcelView.SelectedColumnsIndex.Remove(0);
                Assert.Contains(nameof(wizard.NextStepDescription), raised);
                wizard.OnNextStepCommand.Execute(null);
                wizard.StartRangeIndex = 3;
                // The Korean text is the "done" label shown at the last step.
                Assert.Equal("완료", wizard.NextStepDescription);
                wizard.OnNextStepCommand.Execute(null);
            };
            DataSheet.OnShowCommand.Execute(null);

            Assert.Equal(new[] { "Name" }, DataSheet.DataFields.Select(field => field.Title));
            // With StartRangeIndex moved from 2 to 3 and EndRangeIndex still 4, two rows remain
            // (Lee and Park), shown as print range 1-2.
            Assert.Equal("1-2", Editor.PrintMenuView.PrintRange);
        }

        [Fact]
        public void AClosedWizardNoLongerFollowsTheSheet()
        {
            OpenPeople();
            DataSheet.OnShowCommand.Execute(null);
            var raised = new List<string>();
            // Single holds because only the first dialog has been shown so far.
            TestHost.Shown.OfType<ImportDataSheetDialogWindowViewModel>().Single().ExcelDataProcessorView.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            TestHost.OnShowDialog = window => ((ImportDataSheetDialogWindowViewModel)window).ExcelView.OnRadioButtonCheckedCommand.Execute(2);
            DataSheet.OnShowCommand.Execute(null);
            // The second show works on a new dialog, and the first wizard must raise nothing.
            Assert.Empty(raised);
        }

        [Fact]
        public void AFileOfAnotherKindIsRefused()
        {
            Open("a");
            TestHost.SelectedFile = "/tmp/people.csv";
            DataSheet.OnImportExcelFileCommand.Execute(null);

            // A .csv path gives the Korean "is not a valid file" message, and no import dialog
            // opens.
            Assert.Equal("people.csv 파일은 유효하지 않은 파일입니다", LastMessage.Message);
            Assert.Empty(TestHost.Shown.OfType<ImportDataSheetDialogWindowViewModel>());
        }

        [Fact]
        public void ADroppedFieldShowsTheRowValueUndoably()
        {
            OpenPeople(new TextLayerModel { Name = "T", Text = "hi" });
            // DataFields[1] is the Name field, so the layer binds to column 1 and shows the first
            // data row.
            Text.OnDragAndDropCommand.Execute(new Ev { Data = DataSheet.DataFields[1].Data });
            Assert.Equal((1, "Kim"), (Text.ColumnIndex, Text.Text));

            Undo();
            Assert.Equal((-1, "hi"), (Text.ColumnIndex, Text.Text));
        }

        [Fact]
        public void UnloadingDetachesTheDataAndClearsTheHistory()
        {
            OpenPeople(new TextLayerModel { Name = "T", Text = "Kim", ColumnIndex = 1 });
            // The added layer gives the history something to undo, so clearing it is observable;
            // Reply confirms the question the unload asks.
            AddLayer(LayerType.Text);
            Reply(confirm: true);
            DataSheet.OnUnloadCommand.Execute(new Ev());

            // After unloading, the text becomes null rather than the saved "hi"-style value, and
            // the bound column goes back to -1.
            Assert.Equal((-1, null), (Text.ColumnIndex, Text.Text));
            Assert.False(DataSheet.IsImportedData || Editor.PrintMenuView.IsImportedExcel || History.IsCanUndo);
            Assert.IsType<PrintPreviewListViewModel>(Editor.PrintPreviewMenuView.PrintPreviews.Single(preview => preview.IsSelected));
        }

        [Fact]
        public void RowsShowInTurnAndNoMoveGoesPastEitherEnd()
        {
            OpenPeople(new TextLayerModel { Name = "T", Text = "saved", ColumnIndex = 1 });
            var rows = Editor.PrintPreviewMenuView.PrintPreviews.OfType<PrintPreviewGridViewModel>().Single().PrintPreviewInfoMenuView;
            Assert.IsType<PrintPreviewGridViewModel>(Editor.PrintPreviewMenuView.PrintPreviews.Single(preview => preview.IsSelected));
            Assert.Equal((1, "Kim"), (rows.RowIndex, Text.Text));

            rows.OnPreviousCommand.Execute(null);
            // Row 1 is the first row, so Previous leaves it unchanged.
            Assert.Equal((1, "Kim"), (rows.RowIndex, Text.Text));
            for (int i = 0; i < 3; i++)
            {
                rows.OnNextCommand.Execute(null);
            }

            // Only three data rows exist, so the third Next stays on row 3.
            Assert.Equal((3, "Park"), (rows.RowIndex, Text.Text));
            rows.OnTextChangedCommand.Execute("2");
            Assert.Equal((2, "Lee"), (rows.RowIndex, Text.Text));
            rows.OnTextChangedCommand.Execute("9");
            rows.OnTextChangedCommand.Execute("0");
            // "9" and "0" fall outside rows 1-3 and are ignored, leaving row 2.
            Assert.Equal((2, "Lee"), (rows.RowIndex, Text.Text));
        }
    }
}
