using System;
using System.IO;
using System.Linq;
using Cyrerio.Model;
using Cyrerio.ViewModel;
using Cyrerio.ViewModel.Common;
using Xunit;

namespace Cyrerio.Tests
{
    /// <summary>J14-J17: editor tabs, saving and closing.</summary>
    public class TabTests : AppTest
    {
        [Fact]
        public void EachTabKeepsItsCanvasAndPrintSettingsAndHomeIsOneClickAway()
        {
            Open("a", new TextLayerModel { Name = "A" });
            Open("b", new TextLayerModel { Name = "B" });
            Editor.PrintMenuView.OnIncreaseCopiesButton.Execute(null);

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
            Editor.OnKeyDownCommand.Execute(new Ev { IsPressCtrl = true, Key = ConsoleKey.S });

            Assert.True(Tabs.Single().IsSaved);
            Assert.Equal("Text 1", MemoManager.Instance.GetMemoReader(new FileInfo(MemoPath("a"))).Model.Layers.Single().Name);
        }

        [Fact]
        public void SaveAsWritesTheMemoUnderTheNewNameAndRenamesTheTab()
        {
            Open("a");
            AddLayer(LayerType.Text);
            TestHost.OnShowDialog = window =>
            {
                var saveAs = (SaveAsWindowViewModel)window;
                Assert.Equal("a", saveAs.Content);
                saveAs.Content = " b ";
                saveAs.OnConfirmCommand.Execute(null);
            };
            Editor.OnKeyDownCommand.Execute(new Ev { IsPressCtrl = true, IsPressShift = true, Key = ConsoleKey.S });

            Assert.True(File.Exists(MemoPath("b")));
            Assert.False(File.Exists(MemoPath("a")));
            Assert.Equal("b", Tabs.Single().Title);
        }

        [Fact]
        public void ClosingAnUnsavedTabFromTheMenuSavesItWhenAsked()
        {
            Open("a");
            AddLayer(LayerType.Text);
            TestHost.OnShowDialog = window => ((AskToSaveWindowViewModel)window).OnSaveCommand.Execute(null);
            Top.HamburgerMenu.CanvasMenus.Single(item => item.MenuType == HamburgerMenuType.Close).OnMenuClickedCommand.Execute(null);

            Assert.Empty(Tabs);
            Assert.True(File.Exists(MemoPath("a")));
            Assert.True(Home.IsSelected);
        }

        [Fact]
        public void ASixthTabIsRefused()
        {
            foreach (var name in new[] { "1", "2", "3", "4", "5", "6" })
            {
                Open(name);
            }

            Assert.Equal(5, Tabs.Length);
            Assert.Equal("동시에 5개까지 작업하실 수 있습니다", LastMessage.Message);
        }
    }
}
