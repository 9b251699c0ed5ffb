/*
 * Lets callers ask whether an element list already holds a name.
 */
namespace Cyrerio.ViewModel.Common
{
    public interface IElementListViewModel
    {
        bool IsContainsName(string name);
    }
}
