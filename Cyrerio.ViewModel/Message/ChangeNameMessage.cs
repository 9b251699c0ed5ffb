/*
 * Message carrying a new name string, stored as given.
 */
namespace Cyrerio.ViewModel.Message
{
    public class ChangeNameMessage
    {
        public string Name { get; }

        public ChangeNameMessage(string name)
        {
            Name = name;
        }
    }
}
