/*
 * Shows the contents of the memo or template folder chosen by home category as a browsable list of
 * back, directory and file elements, with paper-size filter buttons. OnHomeCategorySelected sets
 * CurrentCategory and reloads from BasePath on the UI thread. Reload rebuilds the list when the
 * folder changes, or diffs it against disk when the folder is the same, and then records
 * CurrentPath. Elements raise open, delete, load and back events; this class subscribes to them on
 * creation and detaches them when disposing each element. The selected filter button decides which
 * file elements are visible, both when the filter changes and as each file finishes loading.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.Extension;
using Cyrerio.Common;
using Cyrerio.ViewModel.Common;
using Cyrerio.ViewModel.Message;
using System;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using Cyrerio.Common.IoC;
using Cyrerio.Define;

namespace Cyrerio.ViewModel
{
    public class MemoListViewModel : BaseMemoListViewModel
    {
        #region Public Properties
        /// <summary>
        /// One button per FilterType value, built in the constructor. SetFilter keeps only the
        /// button matching the chosen filter selected.
        /// </summary>
        public ObservableCollection<PaperSizeFilterButtonViewModel> PaperSizeFilterButtons
        {
            get;
        } = new ObservableCollection<PaperSizeFilterButtonViewModel>();

        /// <summary>
        /// InitializeList puts any back element first, then directories, then files. Refresh
        /// appends newly found items at the end.
        /// </summary>
        public ObservableCollection<IBaseElement> Elements
        {
            get;
        } = new ObservableCollection<IBaseElement>();
        #endregion

        #region Constructors
        public MemoListViewModel(IMessenger messenger, HomeCategory homeCategory) : base(messenger, homeCategory)
        {
            InitializePaperSizeFilterButtons();
        }
        #endregion

        #region Overridden Methods
        protected override void OnRegisterMessage(IMessenger messenger)
        {
            // Reloads the folder already shown. Because the path is unchanged, Reload diffs the
            // list instead of rebuilding it.
            messenger.Register<RefreshMemoListMessage>(this, (message) =>
            {
                Reload(CurrentPath);
            });
        }
        #endregion

        #region Private Properties
        private HomeCategory CurrentCategory
        {
            get;
            set;
        }
        #endregion

        #region Protected Properties
        protected DirectoryInfo BasePath
        {
            get
            {
                // My maps to the configured memo directory. Any other category maps to a subfolder
                // of the template directory named after the enum value; for example, Template
                // gives TemplateDirectory\Template.
                return new DirectoryInfo(
                CurrentCategory == HomeCategory.My ?
                    AppSettings.Instance.MemoDirectory :
                    Path.Combine(AppSettings.Instance.TemplateDirectory, CurrentCategory.ToString()));
            }
        }

        protected DirectoryInfo CurrentPath
        {
            get;
            set;
        }

        protected FilterType CurrentFilterType
        {
            get
            {
                // The filter is read back from the button selection and falls back to All when no
                // button is selected.
                PaperSizeFilterButtonViewModel filterButton =
                    PaperSizeFilterButtons.FirstOrDefault(filter => filter.IsSelected);

                return filterButton == null ? FilterType.All : filterButton.MenuType;
            }
        }
        #endregion

        #region Public Properties
        public string CategoryName
        {
            get
            {
                return CurrentCategory.ToString();
            }
        }
        #endregion

        #region Private Methods
        private void InitializePaperSizeFilterButtons()
        {
            foreach (var type in Enum.GetValues(typeof(FilterType)))
            {
                PaperSizeFilterButtonViewModel filterButton =
                    new PaperSizeFilterButtonViewModel((FilterType)type);
                filterButton.MenuSelected += OnMenuSelected;

                PaperSizeFilterButtons.Add(filterButton);
            }

            // Starts with All selected, so every file element is visible by default.
            SetFilter(FilterType.All);
        }

        private void OnMenuSelected(object sender, MenuSelectedArgs<FilterType> e)
        {
            SetFilter(e.SelectedMenuType);
        }

        private void ApplyFilter(FilterType filterType)
        {
            // Only file elements are touched; back and directory elements stay visible under any
            // filter.
            foreach (FileElementViewModel item in
                Elements.Where(element => element.MenuType == ElementType.File).OfType<FileElementViewModel>())
            {
                if (filterType == FilterType.All)
                {
                    item.IsVisible = true;
                }
                else if (filterType == FilterType.NameTag)
                {
                    // NameTag matches by file name containing "nametag", ignoring case.
                    item.IsVisible = item.Info.Name.ToLower().Contains("NameTag".ToLower());
                }
                else
                {
                    // Other filters compare enum names, so a file shows only when its PaperType
                    // member has the same name as the FilterType member.
                    item.IsVisible = (item.PaperType.ToString() == filterType.ToString());
                }
            }
        }

        private void SetFilter(FilterType filterType)
        {
            foreach (var filterButton in PaperSizeFilterButtons)
            {
                filterButton.IsSelected = (filterButton.MenuType == filterType);
            }

            ApplyFilter(filterType);
        }

        private void Reload(DirectoryInfo directoryInfo)
        {
            // A path that does not exist is still recorded as CurrentPath, while the list is left
            // unchanged.
            if (directoryInfo.Exists)
            {
                // Moving to another folder rebuilds the list from scratch. Reloading the same
                // folder only adds and removes the differences, so existing element instances are
                // kept.
                if (CurrentPath == null || directoryInfo.FullName != CurrentPath.FullName)
                {
                    InitializeList(directoryInfo);
                }
                else
                {
                    Refresh(directoryInfo);
                }
            }
            CurrentPath = directoryInfo;
            RaisePropertyChanged(() => CategoryName);
        }

        private void Clear()
        {
            // Handlers are detached before the collection is cleared, so removed elements no
            // longer call back into this list.
            foreach (var fileElement in Elements.Where(element => element is FileElementViewModel).OfType<FileElementViewModel>())
            {
                DisposeFileElement(fileElement);
            }

            foreach (var directoryElement in Elements.Where(element => element is DirectoryElementViewModel).OfType<DirectoryElementViewModel>())
            {
                DisposeDirectoryElement(directoryElement);
            }

            Elements.Clear();
        }

        private void InitializeList(DirectoryInfo directoryInfo)
        {
            Clear();
            // A back element is only needed below the base folder. Its target is the parent of the
            // folder being shown.
            InitializeBackElement(directoryInfo.FullName);

            foreach (var directory in directoryInfo.GetDirectories())
            {
                Elements.Add(CreateDirectoryElement(directory.FullName));
            }

            foreach (var file in directoryInfo.GetFiles($"*{MemoManager.Instance.Extension}"))
            {
                if (MemoManager.Instance.IsCanRead(file))
                {
                    Elements.Add(CreateFileElement(file.FullName, CurrentCategory));
                }
            }
        }

        private void InitializeBackElement(string path)
        {
            bool exists = Elements.Any(element => element.MenuType == ElementType.Back);

            // Added only when the path is not the base folder and no back element is present. It
            // is inserted at index 0 so it stays first.
            if (!BasePath.FullName.IsEqualsPath(path) && !exists)
            {
                BackElementViewModel backElementViewModel = new BackElementViewModel(MessengerInstance, Directory.GetParent(path).FullName);
                backElementViewModel.Back += OnBack;

                Elements.Insert(0, backElementViewModel);
            }
        }

        private void OnBack(object sender, BackOpeningEventArgs e)
        {
            // When the folder being left sits directly under the base folder, the destination is
            // the base folder itself, so the back element is detached and removed.
            if (CurrentPath.Parent.FullName.IsEqualsPath(BasePath.FullName))
            {
                if (sender is BackElementViewModel backElementViewModel)
                {
                    backElementViewModel.Back -= OnBack;
                    Elements.Remove(backElementViewModel);
                }
            }

            Reload(e.Info);
        }

        private void Refresh(DirectoryInfo directoryInfo)
        {
            RefreshDirectories(directoryInfo.GetDirectories());
            RefreshFiles(directoryInfo.GetFiles($"*{MemoManager.Instance.Extension}"));
        }

        private void RefreshDirectories(DirectoryInfo[] directoryInfos)
        {
            // A snapshot array is taken before any removal, so Elements can be mutated while
            // looping. The add pass below checks against the same snapshot.
            DirectoryElementViewModel[] elements = Elements.Where(element => element is DirectoryElementViewModel).OfType<DirectoryElementViewModel>().ToArray();
            foreach (DirectoryElementViewModel element in elements)
            {
                // Folders that are no longer on disk lose their element. Paths are compared with
                // IsEqualsPath.
                if (!directoryInfos.Any(info => info.FullName.IsEqualsPath(element.Info.FullName)))
                {
                    DisposeDirectoryElement(element);
                    Elements.Remove(element);
                }
            }

            foreach (var directory in directoryInfos)
            {
                if (!elements.Any(element => element.Info.FullName.IsEqualsPath( directory.FullName)))
                {
                    Elements.Add(CreateDirectoryElement(directory.FullName));
                }
            }
        }

        private void RefreshFiles(FileInfo[] fileInfos)
        {
            // Same two-pass diff as RefreshDirectories, applied to memo files with the MemoManager
            // extension.
            FileElementViewModel[] elements = Elements.Where(element => element is FileElementViewModel).OfType<FileElementViewModel>().ToArray();
            foreach (FileElementViewModel element in elements)
            {
                if (!fileInfos.Any(info => info.FullName.IsEqualsPath(element.Info.FullName)))
                {
                    DisposeFileElement(element);
                    Elements.Remove(element);
                }
            }

            foreach (var file in fileInfos)
            {
                // New files are added only when MemoManager can read them, the same rule
                // InitializeList applies.
                if (!elements.Any(element => element.Info.FullName.IsEqualsPath(file.FullName)) && MemoManager.Instance.IsCanRead(file))
                {
                    Elements.Add(CreateFileElement(file.FullName, CurrentCategory));
                }
            }

            // Calls Refresh on every file element, both kept ones and newly added ones.
            RefreshThumbnails();
        }

        private void RefreshThumbnails()
        {
            foreach (FileElementViewModel element in Elements.Where(element => element is FileElementViewModel).OfType<FileElementViewModel>())
            {
                element.Refresh();
            }
        }

        private IBaseElement CreateFileElement(string filePath, HomeCategory category)
        {
            FileElementViewModel fileElementViewModel =
                new FileElementViewModel(MessengerInstance, filePath, category);
            // These three subscriptions are detached in DisposeFileElement, which every removal
            // path calls.
            fileElementViewModel.Opening += OnFileOpening;
            fileElementViewModel.Delete += OnDelete;
            fileElementViewModel.Loading += OnLoading;

            return fileElementViewModel;
        }

        private IBaseElement CreateDirectoryElement(string directoryPath)
        {
            DirectoryElementViewModel directoryElementViewModel =
                new DirectoryElementViewModel(MessengerInstance, directoryPath);
            directoryElementViewModel.Opening += OnDirectoryElementOpening;

            return directoryElementViewModel;
        }
        #endregion

        #region Event Handler
        private void OnDelete(object sender, FileDeleteEventArgs e)
        {
            // The file is deleted from disk before its element is removed. If Delete throws, the
            // element stays in the list.
            e.Info.Delete();

            if (sender is FileElementViewModel fileElement)
            {
                DisposeFileElement(fileElement);
                Elements.Remove(fileElement);
            }
        }

        private void OnFileOpening(object sender, FileOpeningEventArgs e)
        {
            // Refresh updates the cached FileInfo state, so Exists reflects the disk now rather
            // than when the element was created.
            e.Info.Refresh();

            if (e.Info.Exists)
            {
                var model = MemoManager.Instance.GetMemoReader(e.Info).Model;
                MessengerInstance.Send(new OpenMemoMessage(e.Info, model));

                // Only memos from the My category are added to the recent list; templates open
                // without being recorded.
                if (CurrentCategory == HomeCategory.My)
                {
                    MessengerInstance.Send(new AddOpenRecentItemMessage(e.Info.FullName));
                }
            }
            else
            {
                using (MessageWindowViewModel messageWindowViewModel = IoCProvider.Construct<MessageWindowViewModel>(this))
                {
                    messageWindowViewModel.Title = Cyrerio.Common.Properties.Languages.Menu_Error;
                    messageWindowViewModel.Message =
                        $"{Path.GetFileNameWithoutExtension(e.Info.FullName)} 파일을 찾을 수 없습니다{Environment.NewLine}"
                        + "파일의 이름이 변경되었거나 이동 또는 삭제되었을 수 있습니다";
                    messageWindowViewModel.ShowDialog();
                }

                // After the missing-file message, the current folder is diffed against disk, which
                // drops the stale element.
                Reload(CurrentPath);
            }
        }

        private void OnLoading(object sender, FileLoadingEventArgs e)
        {
            if (sender is FileElementViewModel fileElement)
            {
                // Applies the same rule as ApplyFilter to a single file, but takes the paper type
                // from the loading event (e.PaperType).
                fileElement.IsVisible = (CurrentFilterType == FilterType.All)
                        || (CurrentFilterType == FilterType.NameTag
                            ? fileElement.Info.Name.ToLower().Contains("NameTag".ToLower())
                            : e.PaperType.ToString() == CurrentFilterType.ToString());
            }
        }

        private void OnDirectoryElementOpening(object sender, DirectoryOpeningEventArgs e)
        {
            Reload(e.Info);
        }

        private void DisposeFileElement(FileElementViewModel fileElement)
        {
            fileElement.Opening -= OnFileOpening;
            fileElement.Delete -= OnDelete;
            fileElement.Loading -= OnLoading;
            fileElement.Dispose();
        }

        /// <summary>
        /// Directory elements are only unsubscribed; no Dispose is called on them.
        /// </summary>
        private void DisposeDirectoryElement(DirectoryElementViewModel directoryElement)
        {
            directoryElement.Opening -= OnDirectoryElementOpening;
        }
        #endregion

        #region Injected Methods
        public override void OnHomeCategorySelected(HomeCategory homeCategory)
        {
            CurrentCategory = homeCategory;
            // CurrentCategory is set first so that BasePath resolves for the new category. Reload
            // runs through the dispatcher so that Elements is changed on the UI thread.
            IoCProvider.GetSingleton<IDispatcherService>().CheckBeginInvokeOnUI(() =>
            {
                Reload(BasePath);
            });
        }
        #endregion
    }
}
