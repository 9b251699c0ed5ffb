/*
 * Model type for the message window; it declares no members.
 */
namespace Cyrerio.Model
{
    public class MessageWindowModel
    {
    }
}
