// Stand-in for WindowsInput.InputSimulator: sends and reads keys through user32 on Windows.
using System.Runtime.InteropServices;

namespace WindowsInput
{
    public static class InputSimulator
    {
        private const uint KEYEVENTF_KEYUP = 0x0002;

        [DllImport("user32.dll")] private static extern short GetAsyncKeyState(ushort virtualKeyCode);
        [DllImport("user32.dll")] private static extern short GetKeyState(ushort virtualKeyCode);
        [DllImport("user32.dll")] private static extern void keybd_event(byte virtualKeyCode, byte scanCode, uint flags, System.UIntPtr extraInfo);

        public static bool IsKeyDownAsync(VirtualKeyCode keyCode) => GetAsyncKeyState((ushort)keyCode) < 0;

        public static bool IsTogglingKeyInEffect(VirtualKeyCode keyCode) => (GetKeyState((ushort)keyCode) & 0x0001) == 0x0001;

        /// <summary>
        /// Uses keybd_event, which reports nothing back, where the library uses SendInput and
        /// throws if no input was sent.
        /// </summary>
        public static void SimulateKeyDown(VirtualKeyCode keyCode) => keybd_event((byte)keyCode, 0, 0, System.UIntPtr.Zero);

        public static void SimulateKeyUp(VirtualKeyCode keyCode) => keybd_event((byte)keyCode, 0, KEYEVENTF_KEYUP, System.UIntPtr.Zero);

        public static void SimulateKeyPress(VirtualKeyCode keyCode)
        {
            SimulateKeyDown(keyCode);
            SimulateKeyUp(keyCode);
        }
    }
}
