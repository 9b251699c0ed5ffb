/*
 * Immutable pairing of one modifier, Ctrl or Shift, with a key given as a string, set only through
 * the constructor.
 */
namespace Cyrerio.Model
{
    public struct CommandKeyInfo
    {
        public enum ModifierKeys    // enum Modifiers 사용불가
        {
            Ctrl,
            Shift,
        }

        public CommandKeyInfo(ModifierKeys modifierKey, string key)
        {
            ModifierKey = modifierKey; 
            Key = key;
        }

        public ModifierKeys ModifierKey { get; }

        public string Key { get; }
    }
}
