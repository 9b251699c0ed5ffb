/*
 * Message describing the selected layer by type, name, lock state and hash code.
 */
namespace Cyrerio.ViewModel.Message
{
    public class LayerSelectedMessage : BaseMessage
    {
        public LayerType Type { get; }
        public int HashCode { get; }
        public string Name { get; }
        public bool IsLocked { get; }

        /// <summary>
        /// This form means no selection: Type is None, Name null, HashCode 0 and IsLocked false.
        /// </summary>
        public LayerSelectedMessage()
        {
            Type = LayerType.None;
        }

        public LayerSelectedMessage(LayerType type, string name, bool isLocked, int hashCode)
        {
            Type = type;
            Name = name;
            IsLocked = isLocked;
            HashCode = hashCode;
        }
    }
}
