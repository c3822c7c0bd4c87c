// STAND-IN for Xbox 360 game pads, which this machine does not have. It attaches SDL virtual
// game controllers inside the running program, so MonoGame's own GamePad code sees connected
// pads; the first pad attached is PlayerIndex.One, the next Two, and so on. Loaded as a .NET
// startup hook (DOTNET_STARTUP_HOOKS=.../VirtualPad.dll) it reads a pad script from standard
// input; tests call the same Pads class directly. Script lines: wait MS; pad N (1..4);
// press BUTTON [MS]; hold BUTTON; release BUTTON; axis NAME VALUE (sticks -1..1, triggers 0..1).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

internal class StartupHook
{
    public static void Initialize()
    {
        Thread reader = new Thread(() => VirtualPad.Pads.RunScript(Console.In));
        reader.IsBackground = true;
        reader.Start();
    }
}

namespace VirtualPad
{
    public static class Pads
    {
        const uint SDL_INIT_JOYSTICK = 0x200;
        const uint SDL_INIT_GAMECONTROLLER = 0x2000;
        static readonly string[] buttons = { "A", "B", "X", "Y", "Back", "Guide", "Start", "LeftStick", "RightStick",
            "LeftShoulder", "RightShoulder", "DPadUp", "DPadDown", "DPadLeft", "DPadRight" };
        static readonly string[] axes = { "LeftX", "LeftY", "RightX", "RightY", "LeftTrigger", "RightTrigger" };

        delegate uint WasInit(uint flags);
        delegate int AttachVirtual(int type, int naxes, int nbuttons, int nhats);
        delegate IntPtr Open(int deviceIndex);
        delegate int SetButton(IntPtr joystick, int button, byte value);
        delegate int SetAxis(IntPtr joystick, int axis, short value);

        static readonly object gate = new object();
        static readonly IntPtr[] joysticks = new IntPtr[5];
        static WasInit wasInit;
        static AttachVirtual attachVirtual;
        static Open open;
        static SetButton setButton;
        static SetAxis setAxis;

        /// <summary>Blocks until the program has loaded SDL and started its joystick code.</summary>
        public static void WaitForSdl()
        {
            while (wasInit == null || (wasInit(SDL_INIT_JOYSTICK | SDL_INIT_GAMECONTROLLER) & SDL_INIT_GAMECONTROLLER) == 0)
            {
                if (wasInit == null)
                    Bind();
                Thread.Sleep(20);
            }
        }

        // Binds to the copy of SDL the program loaded: a second copy would not see these pads.
        static void Bind()
        {
            string path = null;
            foreach (string line in File.ReadAllLines("/proc/self/maps"))
            {
                int at = line.IndexOf('/');
                if (at >= 0 && line.Contains("libSDL2"))
                    path = line.Substring(at);
            }
            if (path == null)
                return;
            IntPtr sdl = NativeLibrary.Load(path);
            attachVirtual = Get<AttachVirtual>(sdl, "SDL_JoystickAttachVirtual");
            open = Get<Open>(sdl, "SDL_JoystickOpen");
            setButton = Get<SetButton>(sdl, "SDL_JoystickSetVirtualButton");
            setAxis = Get<SetAxis>(sdl, "SDL_JoystickSetVirtualAxis");
            wasInit = Get<WasInit>(sdl, "SDL_WasInit");
        }

        static T Get<T>(IntPtr sdl, string name)
        {
            return Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(sdl, name));
        }

        /// <summary>Attaches pads 1..pad that are not attached yet, in order, so pad N is PlayerIndex N.</summary>
        public static void Attach(int pad)
        {
            WaitForSdl();
            lock (gate)
            {
                for (int n = 1; n <= pad; n++)
                {
                    if (joysticks[n] != IntPtr.Zero)
                        continue;
                    int index = attachVirtual(1, axes.Length, buttons.Length, 0);
                    joysticks[n] = open(index);
                    // The triggers rest at the bottom of the axis range, which reads as released.
                    setAxis(joysticks[n], 4, short.MinValue);
                    setAxis(joysticks[n], 5, short.MinValue);
                }
            }
        }

        public static void Hold(int pad, string button)
        {
            Button(pad, button, 1);
        }

        public static void Release(int pad, string button)
        {
            Button(pad, button, 0);
        }

        public static void Press(int pad, string button, int ms)
        {
            Hold(pad, button);
            Thread.Sleep(ms);
            Release(pad, button);
        }

        static void Button(int pad, string button, byte value)
        {
            int index = Array.IndexOf(buttons, button);
            if (index < 0)
                throw new ArgumentException("unknown button " + button);
            Attach(pad);
            lock (gate)
                setButton(joysticks[pad], index, value);
        }

        /// <summary>Sticks take -1..1 (up is -1 on a Y axis, as SDL counts); triggers take 0..1.</summary>
        public static void Axis(int pad, string axis, double value)
        {
            int index = Array.IndexOf(axes, axis);
            if (index < 0)
                throw new ArgumentException("unknown axis " + axis);
            double raw = index >= 4 ? -32768 + value * 65535 : value * 32767;
            Attach(pad);
            lock (gate)
                setAxis(joysticks[pad], index, (short)Math.Clamp(Math.Round(raw), -32768, 32767));
        }

        /// <summary>Runs a pad script, one command a line, until the reader ends.</summary>
        public static void RunScript(TextReader reader)
        {
            WaitForSdl();
            int pad = 1;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] word = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (word.Length == 0)
                    continue;
                try
                {
                    if (word[0] == "wait" && word.Length == 2)
                        Thread.Sleep(int.Parse(word[1]));
                    else if (word[0] == "pad" && word.Length == 2 && int.Parse(word[1]) is int n && n >= 1 && n <= 4)
                        Attach(pad = n);
                    else if (word[0] == "press" && (word.Length == 2 || word.Length == 3))
                        Press(pad, word[1], word.Length == 3 ? int.Parse(word[2]) : 100);
                    else if (word[0] == "hold" && word.Length == 2)
                        Hold(pad, word[1]);
                    else if (word[0] == "release" && word.Length == 2)
                        Release(pad, word[1]);
                    else if (word[0] == "axis" && word.Length == 3)
                        Axis(pad, word[1], double.Parse(word[2], System.Globalization.CultureInfo.InvariantCulture));
                    else
                        throw new FormatException();
                }
                catch (Exception)
                {
                    Console.Error.WriteLine("VirtualPad: skipped line: " + line);
                }
            }
        }
    }
}
