/*
 * Filter choices: All, four P-prefixed values kept as named, and NameTag.
 */
namespace Cyrerio.ViewModel
{
    public enum FilterType
    {
        All,
        P72x20,
        P72x48,
        P72x72,
        P72x96,
        NameTag,
    }
}
