/*
 * Declares an empty class that has no members or behaviour.
 */
namespace Cyrerio.ViewModel
{
    public class BasrcodeType
    {
    }
}
