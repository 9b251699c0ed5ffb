/*
 * Supplies the title text and icon path that the base icon-menu view model shows for each home
 * category, mapping the category through two switch statements.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public class CategoryMenuItemViewModel : BaseIconMenuViewModel<HomeCategory>
    { 
        #region Constructors
        public CategoryMenuItemViewModel(IMessenger messenger, HomeCategory homeCategory) : base(messenger, homeCategory)
        {
        }
        #endregion

        #region Injected Methods
        protected override string GetTitle(HomeCategory menuType)
        {
            string title = string.Empty;
            // Any category other than Template, My or New falls through the switch and leaves the
            // title as an empty string.
            switch (menuType)
            {
                case HomeCategory.Template: title = "템플릿"; break;
                case HomeCategory.My: title = "내 라벨"; break;
                case HomeCategory.New: title = "새 라벨 만들기"; break;
            }

            return title;
        }

        protected override string GetIconResource(HomeCategory menuType)
        {
            string titleImage = string.Empty;

            // Icon paths are rooted at /Resources. An unmatched category returns an empty path,
            // the same fallback GetTitle uses.
            switch (menuType)
            {
                case HomeCategory.Template: titleImage = "/Resources/icon_create_template.png"; break;
                case HomeCategory.My:  titleImage = "/Resources/ic_tab_my.png"; break;
                case HomeCategory.New: titleImage = "/Resources/icon_create_new_label.png"; break;
            }

            return titleImage;
        }
        #endregion
    }
}
