// Test helper: SDL virtual game pads and keyboard events in the SDL that MonoGame loaded.
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Xna.Framework;

namespace PieCollect.Tests
{
    public enum Pad { A, B, X, Y, Back, Guide, Start, LeftStick, RightStick, LeftShoulder, RightShoulder, DPadUp, DPadDown, DPadLeft, DPadRight }

    public unsafe class Pads
    {
        // SDL_JoystickGUID, 16 bytes passed by value; only SDL reads and writes it.
#pragma warning disable CS0649
        struct SdlGuid { public ulong Low, High; }
#pragma warning restore CS0649

        /// <summary>Set on every change, for the driver to wait until the game reads it.</summary>
        public bool Changed;

        readonly IntPtr sdl;
        readonly List<IntPtr> joysticks = new List<IntPtr>();

        public Pads(int count)
        {
            Type sdlType = typeof(Game).Assembly.GetTypes().First(t => t.Name == "Sdl");
            sdl = (IntPtr)sdlType.GetField("NativeLibrary", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
            var attach = (delegate* unmanaged<int, int, int, int, int>)Export("SDL_JoystickAttachVirtual");
            var deviceGuid = (delegate* unmanaged<int, SdlGuid>)Export("SDL_JoystickGetDeviceGUID");
            var guidString = (delegate* unmanaged<SdlGuid, byte*, int, void>)Export("SDL_JoystickGetGUIDString");
            var addMapping = (delegate* unmanaged<byte*, int>)Export("SDL_GameControllerAddMapping");
            var open = (delegate* unmanaged<int, IntPtr>)Export("SDL_JoystickOpen");
            byte* guid = stackalloc byte[64];
            for (int i = 0; i < count; i++)
            {
                int device = attach(2, 6, 15, 0);
                guidString(deviceGuid(device), guid, 64);
                string mapping = Marshal.PtrToStringUTF8((IntPtr)guid) + ",Virtual Pad,a:b0,b:b1,x:b2,y:b3,back:b4,guide:b5,start:b6,leftstick:b7,rightstick:b8,leftshoulder:b9,rightshoulder:b10,dpup:b11,dpdown:b12,dpleft:b13,dpright:b14,leftx:a0,lefty:a1,rightx:a2,righty:a3,lefttrigger:a4,righttrigger:a5,";
                fixed (byte* text = Encoding.UTF8.GetBytes(mapping + "\0"))
                    addMapping(text);
                joysticks.Add(open(device));
            }
        }

        IntPtr Export(string name)
        {
            return NativeLibrary.GetExport(sdl, name);
        }

        public void Button(int pad, Pad button, bool down)
        {
            Changed = true;
            ((delegate* unmanaged<IntPtr, int, byte, int>)Export("SDL_JoystickSetVirtualButton"))(joysticks[pad], (int)button, (byte)(down ? 1 : 0));
        }

        /// <summary>Left stick in XNA's sense: y = 1 is pushed up.</summary>
        public void Stick(int pad, float x, float y)
        {
            Axis(pad, 0, x);
            Axis(pad, 1, -y);
        }

        public void Triggers(int pad, float left, float right)
        {
            Axis(pad, 4, left);
            Axis(pad, 5, right);
        }

        void Axis(int pad, int axis, float value)
        {
            Changed = true;
            ((delegate* unmanaged<IntPtr, int, short, int>)Export("SDL_JoystickSetVirtualAxis"))(joysticks[pad], axis, (short)(value * 32767));
        }

        /// <summary>Text typed into the window, as SDL's text input event.</summary>
        public void Text(string text)
        {
            byte* ev = stackalloc byte[64];
            new Span<byte>(ev, 64).Clear();
            *(uint*)ev = 0x303;
            byte[] utf8 = Encoding.UTF8.GetBytes(text);
            utf8.CopyTo(new Span<byte>(ev + 12, 31));
            Push(ev);
        }

        /// <summary>A key pressed in the window, by SDL key code (8 Backspace, 13 Enter, 27 Escape).</summary>
        public void Key(int sdlKey)
        {
            byte* ev = stackalloc byte[64];
            new Span<byte>(ev, 64).Clear();
            *(uint*)ev = 0x300;
            ev[12] = 1;
            *(int*)(ev + 20) = sdlKey;
            Push(ev);
            *(uint*)ev = 0x301;
            ev[12] = 0;
            Push(ev);
        }

        /// <summary>The window losing the focus, as SDL reports it when the player clicks another window.</summary>
        public void FocusLost(IntPtr window)
        {
            byte* ev = stackalloc byte[64];
            new Span<byte>(ev, 64).Clear();
            *(uint*)ev = 0x200;
            *(uint*)(ev + 8) = ((delegate* unmanaged<IntPtr, uint>)Export("SDL_GetWindowID"))(window);
            ev[12] = 13;
            Push(ev);
        }

        void Push(byte* ev)
        {
            Changed = true;
            ((delegate* unmanaged<byte*, int>)Export("SDL_PushEvent"))(ev);
        }
    }
}
