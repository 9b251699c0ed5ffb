/*
 * Base for memo lists keyed by a HomeCategory. OnHomeCategorySelected is an empty hook that
 * subclasses override to react to category changes.
 */
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public abstract class BaseMemoListViewModel : BaseMenuViewModel<HomeCategory>
    {
        public BaseMemoListViewModel(IMessenger messenger, HomeCategory homeCategory)
            : base(messenger, homeCategory)
        {
        }
        public virtual void OnHomeCategorySelected(HomeCategory homeCategory)
        {
            
        }
    }
}
