using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using _ellaVio;
using Microsoft.Xna.Framework;
using VirtualPad;
using Xunit;

namespace ellaVio.Tests
{
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// The one Game1 of the test run, created as Program creates it and run on its own thread,
    /// with pads from stubs/VirtualPad. Tests step it frame by frame and read its own fields.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public Game1 Game;
        long frame;
        readonly ConcurrentQueue<Action> steps = new ConcurrentQueue<Action>();
        readonly Thread thread;
        Exception fault;

        public GameFixture()
        {
            ManualResetEventSlim started = new ManualResetEventSlim();
            thread = new Thread(() =>
            {
                try
                {
                    Game = new Game1();
                    Game.IsFixedTimeStep = false;
                    ((GraphicsDeviceManager)Field("graphics").GetValue(Game)).SynchronizeWithVerticalRetrace = false;
                    Game.Components.Add(new Stepper(this));
                    started.Set();
                    Game.Run();
                }
                catch (Exception e)
                {
                    fault = e;
                    started.Set();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            started.Wait();
            Pads.Attach(1);
            Frames(5);
        }

        public void Dispose()
        {
            Do(() => Game.Exit());
            thread.Join(10000);
        }

        static FieldInfo Field(string name)
        {
            return typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                ?? throw new ArgumentException("Game1 has no field " + name);
        }

        /// <summary>Runs a step on the game thread between two frames and waits for it.</summary>
        public void Do(Action step)
        {
            if (Thread.CurrentThread == thread)
            {
                step();
                return;
            }
            Exception failed = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                steps.Enqueue(() =>
                {
                    try { step(); }
                    catch (Exception e) { failed = e; }
                    done.Set();
                });
                if (!done.Wait(30000))
                    throw new TimeoutException("the game stopped running frames", fault);
            }
            if (failed != null)
                throw new Exception("step failed on the game thread", failed);
        }

        public T Get<T>(string name)
        {
            return Read(() => Value<T>(name));
        }

        /// <summary>Reads a field directly: for conditions and steps that run on the game thread.</summary>
        public T Value<T>(string name)
        {
            return (T)Field(name).GetValue(Game);
        }

        public void Set(string name, object value)
        {
            Do(() => Field(name).SetValue(Game, value));
        }

        /// <summary>Reads a value on the game thread.</summary>
        public T Read<T>(Func<T> read)
        {
            T value = default;
            Do(() => value = read());
            return value;
        }

        public void Frames(int count)
        {
            long until = Interlocked.Read(ref frame) + count;
            SpinWait.SpinUntil(() => Interlocked.Read(ref frame) >= until || !thread.IsAlive, 60000);
            if (!thread.IsAlive)
                throw new Exception("the game thread ended", fault);
        }

        /// <summary>Runs frames until the condition, read on the game thread, holds.</summary>
        public bool Until(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                bool hit = false;
                Do(() => hit = condition());
                if (hit)
                    return true;
            }
            return false;
        }

        public void Press(string button, int pad = 1)
        {
            Pads.Hold(pad, button);
            Frames(3);
            Pads.Release(pad, button);
            Frames(3);
        }

        /// <summary>The colour drawn at (x, y) in the next frame.</summary>
        public Color Pixel(int x, int y)
        {
            Color[] data = new Color[1];
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                pixelRequest = (new Rectangle(x, y, 1, 1), data, done);
                done.Wait(30000);
            }
            return data[0];
        }

        (Rectangle, Color[], ManualResetEventSlim)? pixelRequest;

        /// <summary>Back to the game select the way updatePause's Back goes there, pads at rest.</summary>
        public void ToSelect()
        {
            foreach (int pad in new[] { 1, 2 })
            {
                foreach (string b in new[] { "A", "B", "X", "Y", "Back", "Start", "DPadUp", "DPadDown", "DPadLeft", "DPadRight" })
                    Pads.Release(pad, b);
                foreach (string a in new[] { "LeftX", "LeftY", "RightX", "RightY", "LeftTrigger", "RightTrigger" })
                    Pads.Axis(pad, a, 0);
            }
            Do(() =>
            {
                Field("paused").SetValue(Game, false);
                Field("sectCD").SetValue(Game, 999);
                Field("theSection").SetValue(Game, 4);
                Field("up1").SetValue(Game, PlayerIndex.One);
                Field("gNum").SetValue(Game, new int[5] { 0, 1, 0, 0, 0 });
                Field("padIn").SetValue(Game, new bool[5] { false, true, false, false, false });
            });
            Frames(3);
        }

        /// <summary>From the game select, moves to the menu slot with Down and launches it with A.</summary>
        public void Launch(int slot)
        {
            while (Get<int>("gameInfoAt") != slot)
                Press("DPadDown");
            Press("A");
            Assert.True(Until(() => Value<int>("gameState") == 100, 600), "the title screen did not come");
        }

        sealed class Stepper : DrawableGameComponent
        {
            readonly GameFixture fixture;

            public Stepper(GameFixture fixture) : base(fixture.Game)
            {
                this.fixture = fixture;
            }

            public override void Update(GameTime gameTime)
            {
                Interlocked.Increment(ref fixture.frame);
                // Only the steps queued before this frame run in it, so a step that a test queues
                // after the one before it has run waits for the next frame.
                for (int queued = fixture.steps.Count; queued > 0 && fixture.steps.TryDequeue(out Action step); queued--)
                    step();
            }

            public override void Draw(GameTime gameTime)
            {
                if (fixture.pixelRequest is (Rectangle, Color[], ManualResetEventSlim) request)
                {
                    fixture.pixelRequest = null;
                    GraphicsDevice.GetBackBufferData(request.Item1, request.Item2, 0, request.Item2.Length);
                    request.Item3.Set();
                }
            }
        }
    }
}
