namespace Cyrerio.Model
{
    public struct CommandKeyInfo
    {
        public enum ModifierKeys    // enum Modifiers 사용불가
        {
            Ctrl,
            Shift,
        }

        public CommandKeyInfo(ModifierKeys isPressModifierKey, string key)
        {
            IsPressModifierKey = isPressModifierKey; 
            Key = key;
        }

        public ModifierKeys IsPressModifierKey { get; }

        public string Key { get; }
    }
}
