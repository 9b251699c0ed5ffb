/*
 * Exercises the Home screen. The category menu switches the memo lists, and the My list shows
 * saved memo files, filters them by paper size or name, walks into folders and offers rename,
 * delete and copy on each memo. Memos are written to the memo directory first, and a list is
 * reached by clicking a category. A list therefore reflects only the files saved before it is
 * browsed or refreshed. Confirmations are answered through Reply before the command that asks, and
 * warnings are read back from LastMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyrerio.Common;
using Cyrerio.Common.Properties;
using Cyrerio.Model;
using Cyrerio.ViewModel;
using Cyrerio.ViewModel.Message;
using Xunit;

namespace Cyrerio.Tests
{
    /// <summary>The Home lists and what their memos offer.</summary>
    public class HomeTests : AppTest
    {
        /// <summary>
        /// Single assumes that the browsed category shows exactly one memo list.
        /// </summary>
        private MemoListViewModel List => Home.MemoListViews.OfType<MemoListViewModel>().Single();
        private IEnumerable<FileElementViewModel> Files => List.Elements.OfType<FileElementViewModel>();
        /// <summary>
        /// Titles are sorted, so assertions do not depend on the order in which the list enumerates
        /// files.
        /// </summary>
        private string[] Titles => Files.Select(file => file.Title).OrderBy(title => title).ToArray();

        private void Browse(HomeCategory category)
            => Home.CategoryMenuItemViews.Single(item => item.MenuType == category).OnClickedCommand.Execute(null);

        /// <summary>
        /// Saves one memo and opens My labels. Files.Single throws unless this is the only memo
        /// listed, so callers start with an empty memo directory.
        /// </summary>
        private FileElementViewModel ListMemo(string name)
        {
            SaveMemo(MemoPath(name));
            Browse(HomeCategory.My);
            return Files.Single();
        }

        [Fact]
        public void MyLabelsListsMemosFiltersBySizeAndBrowsesFolders()
        {
            SaveMemo(MemoPath("wide"));
            // A 72 x 72 memo next to the default-size "wide" one gives the size filter two entries
            // to tell apart.
            SaveMemo(MemoPath("square"), new CanvasModel { PaperType = PaperType.P72x72, Layers = new BaseLayerModel[0] });
            // Saved in a subfolder, so the top level shows a folder entry for it, not an "inner"
            // title.
            SaveMemo(Path.Combine(AppSettings.Instance.MemoDirectory, "box", "inner.nlb"));
            Browse(HomeCategory.My);
            Assert.Equal(new[] { "square", "wide" }, Titles);
            Assert.All(Files, file => Assert.NotNull(file.MemoThumbnail));

            // After the 72 x 72 filter, only "square" should count as visible; "wide" keeps the
            // default paper.
            List.PaperSizeFilterButtons.Single(button => button.MenuType == FilterType.P72x72).OnSetFilterCommand.Execute(null);
            Assert.Equal(new[] { "square" }, Files.Where(file => file.IsVisible).Select(file => file.Title));

            // Enter on the folder entry lists that folder's memos. Enter on the back entry below
            // returns to the top-level list.
            List.Elements.OfType<DirectoryElementViewModel>().Single().OnKeyDownCommand.Execute(new Ev { Key = ConsoleKey.Enter });
            Assert.Equal(new[] { "inner" }, Titles);
            List.Elements.OfType<BackElementViewModel>().Single().OnKeyDownCommand.Execute(new Ev { Key = ConsoleKey.Enter });
            Assert.Equal(new[] { "square", "wide" }, Titles);

            // NameTag goes by the file name, for a memo loaded again while that filter is on too (saved, the list refreshed)
            SaveMemo(MemoPath("NameTag Kim"));
            Main.MessengerInstance.Send(new RefreshMemoListMessage());
            List.PaperSizeFilterButtons.Single(button => button.MenuType == FilterType.NameTag).OnSetFilterCommand.Execute(null);
            // The write time is moved a minute ahead before the second refresh. This is how the
            // test makes the memo load again while NameTag is already selected.
            File.SetLastWriteTime(MemoPath("NameTag Kim"), DateTime.Now.AddMinutes(1));
            Main.MessengerInstance.Send(new RefreshMemoListMessage());
            Assert.Equal(new[] { "NameTag Kim" }, Files.Where(file => file.IsVisible).Select(file => file.Title));
        }

        [Fact]
        public void AMemoOfAnUnsupportedVersionIsNotListed()
        {
            // This hand-written file declares Version 1 and must be left out, so only the memo
            // saved by the app is listed.
            File.WriteAllText(MemoPath("future"), "{ \"Version\": 1, \"PaperType\": \"P72x48\", \"Orientation\": \"Landscape\", \"Layers\": [] }");
            SaveMemo(MemoPath("a"));
            Browse(HomeCategory.My);
            Assert.Equal(new[] { "a" }, Titles);
        }

        [Fact]
        public void ABlankSizeOpensANewMemoInAnEditorTab()
        {
            Browse(HomeCategory.New);
            // The blank 72 x 72 preview is picked by its title from the New category's list.
            var blank = Home.MemoListViews.OfType<NewMemoListViewModel>().Single().BaseMemoPreviews.Single(memo => memo.Title == "72mm x 72mm");
            blank.OnKeyDownCommand.Execute(new Ev { Key = ConsoleKey.Enter });

            Assert.True(Editor.IsSelected);
            Assert.Equal(PaperType.P72x72, Canvas.PaperType);
            // The new memo's file info points into the memo directory.
            Assert.Equal(AppSettings.Instance.MemoDirectory, Tabs.Single().Info.DirectoryName);
        }

        [Fact]
        public void ATemplateOpensAsANewMemoUnderMyLabels()
        {
            // SaveMemo returns the written file, which is kept so the finally block can delete it.
            var template = SaveMemo(Path.Combine(AppSettings.Instance.TemplateDirectory, "Template", "tpl.nlb"));
            try
            {
                Browse(HomeCategory.Template);
                Files.Single(file => file.Title == "tpl").OnMouseDoubleClickCommand.Execute(new Ev());

                // A template opened from the list becomes a new memo in the memo directory, not in
                // the template folder.
                Assert.Equal(AppSettings.Instance.MemoDirectory, Tabs.Single().Info.DirectoryName);
                // The expected text is the template's own file name, showing that the layer came
                // from that file.
                Assert.Equal("tpl.nlb", ((TextLayerModel)Canvas.Layers.Single().LayerModel).Text);
                // Opening a template does not add it to the recent list.
                Assert.Empty(((OpenRecentMenuViewModel)Top.HamburgerMenu.HamburgerSideMenuView).OpenRecentItems);
            }
            finally
            {
                // Deleted even when an assertion throws, so the template does not stay in the
                // template directory.
                template.Delete();
            }
        }

        [Fact]
        public void AnOpenedMemoIsRecentAndReopensFromThereUntilCleared()
        {
            ListMemo("a").OnMouseDoubleClickCommand.Execute(new Ev());
            Assert.Equal("a", Tabs.Single().Title);
            // Closing the tab keeps the memo in the recent list, and selecting it there opens the
            // tab again.
            Tabs.Single().OnTabCloseCommand.Execute(new Ev());

            var recent = (OpenRecentMenuViewModel)Top.HamburgerMenu.HamburgerSideMenuView;
            recent.OpenRecentItems.Single().OnSelectCommand.Execute(null);
            Assert.Equal("a", Tabs.Single().Title);
            recent.OnClearCommand.Execute(null);
            Assert.Empty(recent.OpenRecentItems);
        }

        [Fact]
        public void RenamingAMemoRenamesItsFileAndOpenTab()
        {
            var memo = ListMemo("a");
            memo.OnMouseDoubleClickCommand.Execute(new Ev());
            memo.ContextMenu.OnRenameMemoCommand.Execute(null);
            Assert.True(memo.IsEditMode);
            // " b " becomes the file "b", so the name is trimmed before the file and the open tab
            // are renamed.
            memo.OnTitleChangedCommand.Execute(" b ");

            Assert.True(File.Exists(MemoPath("b")));
            Assert.False(File.Exists(MemoPath("a")));
            Assert.Equal("b", Tabs.Single().Title);
        }

        [Theory]
        [InlineData(" ", "메모명은 비워둘 수 없습니다")]
        [InlineData("x/y", "메모명에 다음 문자는 사용할 수 없습니다")]
        [InlineData("other", null)]
        public void ABlankInvalidOrTakenNameIsRefusedWithAWarning(string name, string warning)
        {
            SaveMemo(MemoPath("other"));
            SaveMemo(MemoPath("a"));
            Browse(HomeCategory.My);
            Files.Single(file => file.Title == "a").OnTitleChangedCommand.Execute(name);

            // A null warning marks the taken-name row, whose expected message is
            // Msg_ExistSameMemoName.
            Assert.StartsWith(warning ?? Languages.Msg_ExistSameMemoName, LastMessage.Message);
            // Whatever name was refused, only "a" and "other" remain on disk, so no rename
            // happened.
            Assert.Equal(new[] { "a", "other" }, Directory.GetFiles(AppSettings.Instance.MemoDirectory).Select(Path.GetFileNameWithoutExtension).OrderBy(title => title));
        }

        [Fact]
        public void DeletingAMemoAsksAndRemovesItsFile()
        {
            var memo = ListMemo("a");
            // The reply is set before the key press because the delete command asks for
            // confirmation while it runs.
            Reply(confirm: true);
            memo.OnKeyDownCommand.Execute(new Ev { Key = ConsoleKey.Delete });

            Assert.StartsWith(Languages.Msg_AskToDelete, LastMessage.Message);
            Assert.False(File.Exists(MemoPath("a")));
            Assert.Empty(Files);
        }

        [Fact]
        public void AnOpenMemoCannotBeDeleted()
        {
            var memo = ListMemo("a");
            memo.OnMouseDoubleClickCommand.Execute(new Ev());
            // Even with a yes answer ready, the open memo's file stays and the refusal message is
            // shown instead.
            Reply(confirm: true);
            memo.ContextMenu.OnDeleteMemoCommand.Execute(null);

            Assert.Equal(Languages.Msg_CanNotDeleteOpenMemo, LastMessage.Message);
            Assert.True(File.Exists(MemoPath("a")));
        }

        [Fact]
        public void DuplicatingAMemoAddsNumberedCopies()
        {
            var menu = ListMemo("a").ContextMenu;
            menu.OnMemoCopyCommand.Execute(null);
            menu.OnMemoCopyCommand.Execute(null);

            // The second copy gets "(2)" because "a - copy" already exists.
            Assert.Equal(new[] { "a", "a - copy", "a - copy (2)" }, Titles);
        }
    }
}
