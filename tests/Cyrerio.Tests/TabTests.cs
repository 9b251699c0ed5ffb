/*
 * Drives the editor's tab view models through their commands, as a user would. It checks that each
 * tab keeps its own canvas and print copy count, that Ctrl+S saves and Ctrl+Shift+S renames, that
 * closing asks to save, that a sixth tab is refused, and how IoCProvider.Construct fills
 * constructor parameters from a parent. A dialog is answered by setting TestHost.OnShowDialog
 * before the command that opens it. Every window shown is later read back from TestHost.Shown.
 */
using System;
using System.IO;
using System.Linq;
using Cyrerio.Common.IoC;
using Cyrerio.Common.Properties;
using Cyrerio.Model;
using Cyrerio.ViewModel;
using Cyrerio.ViewModel.Common;
using Xunit;

namespace Cyrerio.Tests
{
    /// <summary>Editor tabs, saving and closing.</summary>
    public class TabTests : AppTest
    {
        [Fact]
        public void EachTabKeepsItsCanvasAndPrintSettingsAndHomeIsOneClickAway()
        {
            Open("a", new TextLayerModel { Name = "A" });
            Open("b", new TextLayerModel { Name = "B" });
            // This raises the copy count on the tab the editor shows now. The asserts below expect
            // that tab to be B, so B reads 2 and A keeps 1.
            Editor.PrintMenuView.OnIncreaseCopiesButton.Execute(null);

            // Selecting A again must bring back A's own layers and copy count, not those of the
            // tab last used.
            Tabs[0].OnTabSelectionCommand.Execute(null);
            Assert.Equal(("A", 1), (Names.Single(), Editor.PrintMenuView.Copies));
            Tabs[1].OnTabSelectionCommand.Execute(null);
            Assert.Equal(("B", 2), (Names.Single(), Editor.PrintMenuView.Copies));

            Top.OnHomeCommand.Execute(null);
            Assert.True(Home.IsSelected && !Editor.IsSelected && Top.IsHomeTabSelected);
        }

        [Fact]
        public void CtrlSSavesTheMemoAndClearsTheUnsavedMark()
        {
            Open("a");
            AddLayer(LayerType.Text);
            // The memo is then read back from disk rather than from the view model, so the assert
            // proves the file was written.
            Editor.OnKeyDownCommand.Execute(new Ev { IsPressCtrl = true, Key = ConsoleKey.S });

            Assert.True(Tabs.Single().IsSaved);
            Assert.Equal("Text 1", MemoManager.Instance.GetMemoReader(new FileInfo(MemoPath("a"))).Model.Layers.Single().Name);
        }

        [Fact]
        public void SaveAsWritesTheMemoUnderTheNewNameAndRenamesTheTab()
        {
            // Because c exists beforehand, a save-as to c must be refused. The later read of c,
            // still holding the text c.nlb, shows it was not overwritten.
            SaveMemo(MemoPath("c"));
            Open("a");
            AddLayer(LayerType.Text);
            // ShowDialog calls this for every dialog. Only the save-as window is answered here;
            // refusal messages are just recorded in Shown.
            TestHost.OnShowDialog = window =>
            {
                if (window is SaveAsWindowViewModel saveAs)
                {
                    // The window opens holding the current tab's title.
                    Assert.Equal("a", saveAs.Content);
                    // another memo's name and an invalid one are refused, as renaming in Home refuses them, and the window stays
                    foreach (var name in new[] { "c", "x/y", " b " })
                    {
                        saveAs.Content = name;
                        saveAs.OnConfirmCommand.Execute(null);
                    }
                }
            };
            Editor.OnKeyDownCommand.Execute(new Ev { IsPressCtrl = true, IsPressShift = true, Key = ConsoleKey.S });

            // Only the first line of each message is compared. Exactly two messages are expected:
            // one for c and one for x/y.
            Assert.Equal(new[] { Languages.Msg_ExistSameMemoName, "메모명에 다음 문자는 사용할 수 없습니다" },
                TestHost.Shown.OfType<MessageWindowViewModel>().Select(message => message.Message.Split('\r', '\n')[0]));
            Assert.Equal("c.nlb", ((TextLayerModel)MemoManager.Instance.GetMemoReader(new FileInfo(MemoPath("c"))).Model.Layers.Single()).Text);
            Assert.True(File.Exists(MemoPath("b")));
            Assert.False(File.Exists(MemoPath("a")));
            Assert.Equal("b", Tabs.Single().Title);
        }

        [Fact]
        public void ClosingAnUnsavedTabFromTheMenuSavesItWhenAsked()
        {
            // The close menu command is fetched once, before any tab exists, and reused. The later
            // part checks that it acts only on the tab selected at that moment.
            var close = Top.HamburgerMenu.CanvasMenus.Single(item => item.MenuType == HamburgerMenuType.Close).OnMenuClickedCommand;
            Open("a");
            AddLayer(LayerType.Text);
            // The cast also asserts that no other kind of dialog appears during the close.
            TestHost.OnShowDialog = window => ((AskToSaveWindowViewModel)window).OnSaveCommand.Execute(null);
            close.Execute(null);

            Assert.Empty(Tabs);
            Assert.True(File.Exists(MemoPath("a")));
            Assert.True(Home.IsSelected);

            // a closed tab, and one refused as already open, answer the menu no more
            Open("a");
            AddLayer(LayerType.Text);
            TestHost.OnShowDialog = window => ((AskToSaveWindowViewModel)window).OnNotSaveCommand.Execute(null);
            Tabs.Single().OnTabCloseCommand.Execute(new Ev());
            Open("b");
            Open("a");
            // The second open of a goes to its existing tab, so a and b are the only tabs.
            Open("a");
            // This closes the unchanged a without asking, which leaves b. So the two ask-to-save
            // windows come from the menu close and the tab's own close button.
            close.Execute(null);

            Assert.Equal(2, TestHost.Shown.OfType<AskToSaveWindowViewModel>().Count());
            Assert.Equal("b", Tabs.Single().Title);
            Assert.True(Editor.IsSelected);

            // closing a tab in the background leaves the selected one selected
            Open("c");
            Open("d");
            Tabs[0].OnTabSelectionCommand.Execute(null);
            // The tabs are b, c and d, with b selected. Closing d at index 2 leaves b selected and
            // c not selected.
            Tabs[2].OnTabCloseCommand.Execute(new Ev());
            Assert.Equal(new[] { true, false }, Tabs.Select(tab => tab.IsSelected));
        }

        [Fact]
        public void ASixthTabIsRefused()
        {
            foreach (var name in new[] { "1", "2", "3", "4", "5", "6" })
            {
                Open(name);
            }

            Assert.Equal(5, Tabs.Length);
            // The whole message text is compared.
            Assert.Equal("동시에 5개까지 작업하실 수 있습니다", LastMessage.Message);

            // a memo already open goes to its tab
            Open("1");
            Assert.True(Tabs[0].IsSelected);
            // The only message is still the limit message, so reopening 1 while five tabs are open
            // raises no second refusal.
            Assert.Single(TestHost.Shown.OfType<MessageWindowViewModel>());
        }

        [Fact]
        public void ViewModelsAreBuiltFromTheirParentInTheConstructorsOrder()
        {
            Open("a");
            var tab = Tabs.Single();

            // the tab declares its file before the messenger; the window takes the messenger first
            Assert.Equal(tab.Info, IoCProvider.Construct<SaveAsWindowViewModel>(tab).MemoInfo);
            // Both calls give the window the tab's Info, whether that value comes from the parent
            // or is passed directly.
            Assert.Equal(tab.Info, IoCProvider.Construct<SaveAsWindowViewModel>(tab, tab.Info).MemoInfo);
            // equal arguments are each handed on
            Assert.NotNull(IoCProvider.Construct<EditorTabViewModel>(Top, null, null));
        }
    }
}
