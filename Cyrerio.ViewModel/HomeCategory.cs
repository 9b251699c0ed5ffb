/*
 * Home screen categories. None is 0, Template is 1, My is 2, and New is set explicitly to 4.
 */
namespace Cyrerio.ViewModel
{
    public enum HomeCategory
    {
        None,
        Template,
        My,
        New = 4,
    }
}
