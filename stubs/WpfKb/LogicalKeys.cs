// Stand-in for WpfKb.LogicalKeys: keys that type through WindowsInput and show the label for the modifier state.
using System.Collections.Generic;
using System.ComponentModel;
using WindowsInput;

namespace WpfKb.LogicalKeys
{
    public interface ILogicalKey : INotifyPropertyChanged
    {
        string DisplayName { get; }
        void Press();
    }

    public class VirtualKey : ILogicalKey
    {
        private string displayName;
        public event PropertyChangedEventHandler PropertyChanged;
        public VirtualKeyCode KeyCode { get; set; }
        public string DisplayName
        {
            get => displayName;
            set { displayName = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DisplayName))); }
        }

        public VirtualKey(VirtualKeyCode keyCode, string displayName)
        {
            KeyCode = keyCode;
            DisplayName = displayName;
        }

        public virtual void Press() => InputSimulator.SimulateKeyPress(KeyCode);
    }

    /// <summary>A key whose label is one of several, chosen by SelectedIndex.</summary>
    public class MultiCharacterKey : VirtualKey
    {
        private int selectedIndex;
        public IList<string> KeyDisplays { get; }
        public int SelectedIndex
        {
            get => selectedIndex;
            set { selectedIndex = value; DisplayName = KeyDisplays[value]; }
        }

        public MultiCharacterKey(VirtualKeyCode keyCode, IList<string> keyDisplays) : base(keyCode, keyDisplays[0])
        {
            KeyDisplays = keyDisplays;
        }
    }

    public class CaseSensitiveKey : MultiCharacterKey
    {
        public CaseSensitiveKey(VirtualKeyCode keyCode, IList<string> keyDisplays) : base(keyCode, keyDisplays) { }
    }

    public class ShiftSensitiveKey : MultiCharacterKey
    {
        public ShiftSensitiveKey(VirtualKeyCode keyCode, IList<string> keyDisplays) : base(keyCode, keyDisplays) { }
    }

    public abstract class ModifierKeyBase : VirtualKey
    {
        public bool IsInEffect { get; protected set; }
        protected ModifierKeyBase(string displayName, VirtualKeyCode keyCode) : base(keyCode, displayName) { }
        public abstract void SynchroniseKeyState();
    }

    /// <summary>Held until pressed again (Shift).</summary>
    public class InstantaneousModifierKey : ModifierKeyBase
    {
        public InstantaneousModifierKey(string displayName, VirtualKeyCode keyCode) : base(displayName, keyCode) { }

        public override void Press()
        {
            if (IsInEffect) InputSimulator.SimulateKeyUp(KeyCode);
            else InputSimulator.SimulateKeyDown(KeyCode);
            IsInEffect = !IsInEffect;
        }

        public override void SynchroniseKeyState() => IsInEffect = InputSimulator.IsKeyDownAsync(KeyCode);
    }

    /// <summary>Switched on and off by each press (Caps Lock).</summary>
    public class TogglingModifierKey : ModifierKeyBase
    {
        public TogglingModifierKey(string displayName, VirtualKeyCode keyCode) : base(displayName, keyCode) { }

        public override void Press()
        {
            base.Press();
            IsInEffect = !IsInEffect;
        }

        public override void SynchroniseKeyState() => IsInEffect = InputSimulator.IsTogglingKeyInEffect(KeyCode);
    }
}
