/*
 * Tests the main window's life cycle: the terms of use on first load, closing with unsaved memos,
 * exiting from the hamburger menu and opening program info. Dialogs are answered by setting
 * TestHost.OnShowDialog before the command that shows them. Without such a handler, a shown dialog
 * gets no answer.
 */
using System.IO;
using System.Linq;
using Cyrerio.Common;
using Cyrerio.ViewModel;
using Cyrerio.ViewModel.Module;
using Xunit;

namespace Cyrerio.Tests
{
    /// <summary>Terms of use, closing the program and program info.</summary>
    public class ShellTests : AppTest
    {
        [Fact]
        public void TermsMustBeAgreedOnFirstRunOrTheProgramCloses()
        {
            UpdateManager.Instance.SaveLastCheckUpdate(); // checked this week: no update check in this start
            Main.Show();
            Main.OnLoadedCommand.Execute(null); // the user closes the terms without agreeing
            Assert.IsType<TermsOfUseWindowViewModel>(TestHost.Shown.Last());
            // Unanswered, the terms leave the main window closed.
            Assert.False(Main.IsOpened);

            TestHost.OnShowDialog = window => ((TermsOfUseWindowViewModel)window).OnAgreeCommand.Execute(null);
            Main.Show();
            Main.OnLoadedCommand.Execute(null);
            Assert.True(Main.IsOpened);
            // Agreeing writes termsOfService.json into the config directory.
            Assert.True(File.Exists(Path.Combine(AppSettings.Instance.ConfigDirectory, "termsOfService.json")));
        }

        [Fact]
        public void ClosingAsksAboutUnsavedMemosAndCancelKeepsTheProgramOpen()
        {
            Open("a");
            AddLayer(LayerType.Text);
            TestHost.OnShowDialog = window => ((AskToSaveWindowViewModel)window).OnCancelCommand.Execute(null);
            var closing = new Ev();
            Main.OnClosingCommand.Execute(closing);
            // Cancel in the ask-to-save dialog sets Cancel on the closing event and keeps the
            // unsaved tab.
            Assert.True(closing.Cancel);
            Assert.Single(Tabs);

            TestHost.OnShowDialog = window => ((AskToSaveWindowViewModel)window).OnNotSaveCommand.Execute(null);
            Main.OnClosingCommand.Execute(closing = new Ev());
            Assert.False(closing.Cancel);
            Assert.Empty(Tabs);
            // Choosing not to save lets the window close and drops the tab without writing the
            // memo file.
            Assert.False(File.Exists(MemoPath("a")));

            Main.Show();
            // Exit in the hamburger menu closes the main window.
            Top.HamburgerMenu.OnExitCommand.Execute(null);
            Assert.False(Main.IsOpened);
        }

        [Fact]
        public void ProgramInfoOpensFromTheMenu()
        {
            Top.OnHamburgerMenuOpenedChangeCommand.Execute(null);
            Top.HamburgerMenu.BaseMenus.Single(item => item.MenuType == HamburgerMenuType.ProgramInfo).OnMenuClickedCommand.Execute(null);

            Assert.IsType<ProgramInfoWindowViewModel>(TestHost.Shown.Last());
            // Clicking a menu item also closes the hamburger menu.
            Assert.False(Top.IsMenuOpened);
        }
    }
}
