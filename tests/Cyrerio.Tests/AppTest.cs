/*
 * Builds a fresh MainWindowViewModel for each test, after starting TestHost, and gives the tests
 * short paths into its view-model tree: top menu, home and editor contents, canvas, toolbar, layer
 * list, history and data sheet. These paths are looked up anew on every access. Memo helpers build
 * models on 72x48 landscape paper. They either hand a model straight to an OpenMemoMessage or save
 * it through MemoManager first and read it back. Dialogs are answered through
 * TestHost.OnShowDialog, and the nested Ev class stands in for every kind of event args the
 * commands receive.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Cyrerio.Common;
using Cyrerio.Define.Data;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.Model;
using Cyrerio.ViewModel;
using Cyrerio.ViewModel.Common;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.Tests
{
    /// <summary>The program as the App builds it (one per test), with what the user hands its commands.</summary>
    public abstract class AppTest
    {
        /// <summary>
        /// xUnit constructs the test class once per test, so no window state carries over between
        /// tests.
        /// </summary>
        protected readonly MainWindowViewModel Main;

        protected AppTest()
        {
            // TestHost.Start runs before the view-model is built, on every construction.
            TestHost.Start();
            Main = new MainWindowViewModel();
        }

        protected TopMenuViewModel Top => Main.TopMenuView;
        /// <summary>
        /// Single throws unless exactly one content of that type is present, so these properties
        /// fail fast when the expected screen is not open.
        /// </summary>
        protected HomeContentViewModel Home => Main.MainContents.OfType<HomeContentViewModel>().Single();
        protected EditorContentViewModel Editor => Main.MainContents.OfType<EditorContentViewModel>().Single();
        protected CanvasViewModel Canvas => (CanvasViewModel)Editor.CanvasContainerView.CanvasView;
        protected EditorTabViewModel[] Tabs => Top.Tabs.OfType<EditorTabViewModel>().ToArray();
        protected MiscellaneousMenuViewModel History => Editor.LayerMenuView.MiscellaneousMenuView;
        protected ToolBarMenuViewModel ToolBar => Editor.RibbonMenuView.RibbonMenus.OfType<ToolBarMenuViewModel>().Single();
        protected DataSheetMenuViewModel DataSheet => ToolBar.DataSheetMenuView;
        protected LayerListMenuViewModel LayerList => Editor.RibbonMenuView.RibbonMenus.OfType<LayerListMenuViewModel>().Single();
        /// <summary>
        /// The most recent message window TestHost has recorded; Last throws if none was shown.
        /// </summary>
        protected MessageWindowViewModel LastMessage => TestHost.Shown.OfType<MessageWindowViewModel>().Last();

        /// <summary>
        /// Layer names in canvas order, read from each layer's model.
        /// </summary>
        protected string[] Names => Canvas.Layers.Select(layer => layer.LayerModel.Name).ToArray();

        /// <summary>
        /// For example, MemoPath("a") gives a.nlb inside the configured memo directory.
        /// </summary>
        protected static string MemoPath(string name) => Path.Combine(AppSettings.Instance.MemoDirectory, name + ".nlb");

        /// <summary>
        /// Every model uses P72x48 landscape, which CanvasModelTests shows to be 72 x 48 mm and 576
        /// x 384 pixels.
        /// </summary>
        protected static CanvasModel NewModel(params BaseLayerModel[] layers)
            => new CanvasModel { PaperType = PaperType.P72x48, Orientation = Orientation.Landscape, Layers = layers };

        /// <summary>Writes a memo file as the program saves it.</summary>
        protected static FileInfo SaveMemo(string path, CanvasModel model = null)
        {
            var file = new FileInfo(path);
            // CreateDirectory does nothing when the folder exists, so repeated saves to one folder
            // are fine.
            Directory.CreateDirectory(file.DirectoryName);
            // Without a model, it writes one text layer named "Text 1" whose text is the file
            // name, e.g. "a.nlb".
            MemoManager.Instance.GetMemoWriter().Save(file, model ?? NewModel(new TextLayerModel { Name = "Text 1", Text = file.Name }));
            return file;
        }

        /// <summary>Opens a memo in a new tab, as Home does.</summary>
        protected void Open(string name, params BaseLayerModel[] layers)
            => Main.MessengerInstance.Send(new OpenMemoMessage(new FileInfo(MemoPath(name)), NewModel(layers)));

        /// <summary>
        /// Saves and opens a memo whose sheet went through the import wizard: field names in row 1, Kim, Lee, Park in rows 2-4.
        /// (No file path: listing the source file's sheets goes through Microsoft Excel, which cannot run here.)
        /// </summary>
        protected void OpenPeople(params BaseLayerModel[] layers)
        {
            // Table row 0 holds "True,True", row 1 holds the field names and rows 2-4 the people,
            // which is why StartRangeIndex and EndRangeIndex are 2 and 4.
            var table = new DataTable();
            table.Columns.Add("A");
            table.Columns.Add("B");
            foreach (var row in new[] { "True,True", "Id,Name", "1,Kim", "2,Lee", "3,Park" })
            {
                table.Rows.Add(row.Split(','));
            }

            var model = NewModel(layers);
            model.ExcelData = new DataSheetModel
            {
                SheetName = "Sheet1", DataView = table.DefaultView, SelectedColumnsIndex = new[] { 0, 1 },
                StartRangeIndex = 2, EndRangeIndex = 4, Step = ImportDataStep.SelectDataFieldRange,
            };
            var file = SaveMemo(MemoPath("people"), model);
            // The model sent is the one read back from disk, not the one built above, so the sheet
            // goes through the memo format first.
            Main.MessengerInstance.Send(new OpenMemoMessage(file, MemoManager.Instance.GetMemoReader(file).Model));
        }

        /// <summary>
        /// Clicks the toolbar's add-layer item of that type; Single throws if the toolbar has none
        /// or several.
        /// </summary>
        protected void AddLayer(LayerType type)
            => ToolBar.AddLayerItems.Single(item => item.MenuType == type).OnClickedCommand.Execute(null);

        /// <summary>Selects a layer by a click on its entry in the layer list.</summary>
        protected void Select(int index)
            => LayerList.LayerListItems.Single(item => item.LayerHashCode == Canvas.Layers[index].LayerModel.GetHashCode()).OnClickedCommand.Execute(null);

        protected void Undo() => History.OnUndoCommand.Execute(null);

        /// <summary>The user's answer to every message window that asks Confirm / Cancel.</summary>
        protected static void Reply(bool confirm) => TestHost.OnShowDialog = window => Answer(window as MessageWindowViewModel, confirm);

        protected static void Answer(MessageWindowViewModel message, bool confirm)
        {
            // If the window is not a MessageWindowViewModel, message is null and nothing runs; a
            // message without exactly one Confirm/Cancel control makes Single throw.
            var buttons = message?.DialogControlView.DialogControls.OfType<ConfirmCancelDialogControlViewModel>().Single();
            (confirm ? buttons?.OnConfirmCommand : buttons?.OnCancelCommand)?.Execute(null);
        }

        /// <summary>What a WPF event hands a command: click, key, closing, transform, crop, lost focus or drop.</summary>
        protected class Ev : IFilterRoutedEventArgs, IFilterMouseButtonEventArgs, IFilterKeyEventArgs, IFilterCancelEventArgs,
            IFilterTransformChangedEventArgs, IFilterCroppedEventArgs, IFilterTextLayerLostFocusEventArgs, IFilterDragEventArgs
        {
            public bool Handled { get; set; }
            public bool Cancel { get; set; }
            /// <summary>
            /// Fixed answers: a left-button double-click (ClickCount 2), a copy drop, and
            /// IsApplyEffects discarding what it is set to.
            /// </summary>
            public bool IsLeftButtonPress => true;
            public bool IsWheelButtonPress => false;
            public bool IsRightButtonPress => false;
            public int ClickCount => 2;
            public bool IsPressCtrl { get; set; }
            public bool IsPressShift { get; set; }
            public bool IsPressCtrlShift => IsPressCtrl && IsPressShift;
            public ConsoleKey Key { get; set; }
            public double X { get; set; }
            public double Y { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }
            public double Angle { get; set; }
            public IRect CropArea { get; set; }
            public double LocationX => X;
            public double LocationY => Y;
            public double OriginalWidth => Width;
            public double OriginalHeight => Height;
            public string Text { get; set; }
            public string Xaml { get; set; }
            public object Data { get; set; }
            public bool IsCopy => true;
            public bool IsApplyEffects { set { } }
            /// <summary>
            /// A string in Data counts as an image-file drop, and GetImageFilePaths hands back just
            /// that one path.
            /// </summary>
            public bool IsImageFileDrop => Data is string;
            public string[] GetImageFilePaths() => new[] { (string)Data };
            public double GetPositionX() => X;
            public double GetPositionY() => Y;
            public object GetData(string format) => null;
            /// <summary>
            /// Typed lookups give Data only when it is an instance of the requested type. For
            /// example, Data = 0 answers a request for int, and any lookup by format name gives
            /// null or default.
            /// </summary>
            public object GetData(Type format) => format.IsInstanceOfType(Data) ? Data : null;
            public T GetData<T>(string format) => default(T);
            public T GetData<T>(Type format) => (T)GetData(format);
            public bool GetDataPresent(string format) => false;
            public bool GetDataPresent(Type format) => GetData(format) != null;
            public void Dispose() { }
        }
    }
}
