/*
 * Home screen view model. It builds one category menu item per HomeCategory except None, plus two
 * memo lists, and keeps their selection in step. Selecting a category marks the matching menu
 * item, tells each list about the choice, and selects the lists whose category flags include it.
 * My is selected at start.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.Common.Extension;
using System;
using System.Collections.ObjectModel;

namespace Cyrerio.ViewModel
{
    public class HomeContentViewModel : BaseMainContentViewModel
    {
        #region Menu Item for Home Category

        public ObservableCollection<CategoryMenuItemViewModel> CategoryMenuItemViews { get; } = new ObservableCollection<CategoryMenuItemViewModel>();

        public ObservableCollection<BaseMemoListViewModel> MemoListViews { get; } = new ObservableCollection<BaseMemoListViewModel>();
        #endregion

        #region Constructor

        public HomeContentViewModel(IMessenger messenger)
            : base(messenger, MainContentType.Home)
        {
            InitializeCategoryMenuViews();
            // Must run after the menu setup, because the SelectCategory call at its end updates
            // CategoryMenuItemViews.
            InitializeMemoListViews();
        }

        #endregion

        #region Private Methods

        private void InitializeCategoryMenuViews()
        {
            foreach (HomeCategory category in Enum.GetValues(typeof(HomeCategory)))
            {
                if (object.Equals(category, HomeCategory.None))
                {
                    continue;
                }
                var item = IoCProvider.Construct<CategoryMenuItemViewModel>(this, category);
                item.MenuSelected += OnHomeCategoryMenuSelected;
                CategoryMenuItemViews.Add(item);
            }
        }
        private void InitializeMemoListViews()
        {
            // The first list covers Template, My and New together through combined flags; the
            // second covers New alone.
            MemoListViews.Add(IoCProvider.Construct<MemoListViewModel>(this, HomeCategory.Template | HomeCategory.My | HomeCategory.New));
            MemoListViews.Add(IoCProvider.Construct<NewMemoListViewModel>(this, HomeCategory.New));
            SelectCategory(HomeCategory.My);
        }

        private void OnHomeCategoryMenuSelected(object sender, MenuSelectedArgs<HomeCategory> e)
        {
            SelectCategory(e.SelectedMenuType);
        }   

        private void SelectCategory(HomeCategory category)
        {
            foreach (var item in CategoryMenuItemViews)
            {
                item.IsSelected = item.MenuType == category;
            }
            foreach(var memoListView in MemoListViews)
            {
                memoListView.OnHomeCategorySelected(category);
                // HasFlag decides which lists are selected: choosing New selects both lists, while
                // My or Template selects only the first.
                memoListView.IsSelected = memoListView.MenuType.HasFlag(category);
            }
        }
        #endregion
    }
}
