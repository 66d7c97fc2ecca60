using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LeapOfFaith.Tests
{
    /// <summary>
    /// One real Game for the whole run, stepped on one thread as MonoGame's own loop steps it: SDL's
    /// events, then a Tick. Keys go into MonoGame's own keyboard list; the mouse goes to the X server.
    /// </summary>
    static class Play
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static List<Keys> keys;
        static Action pumpEvents;
        public static Game Running;

        static Play()
        {
            new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();
        }

        /// <summary>Runs a test on the game's thread, starting from the menu with item 0 chosen.</summary>
        public static void Run(Action test)
        {
            ExceptionDispatchInfo error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    if (Running == null)
                    {
                        Running = new Game();
                        // One update a frame however slow the machine, so frame counts hold.
                        Running.MaxElapsedTime = Running.TargetElapsedTime;
                        Running.RunOneFrame();
                        keys = (List<Keys>)Get(typeof(Keyboard), "_keys");
                        object platform = Get(Running, "Platform");
                        pumpEvents = (Action)platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance).CreateDelegate(typeof(Action), platform);
                        // MonoGame's run loop shows the window before its first frame; so does this.
                        var show = (Delegate)Get(typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Sdl+Window"), "Show");
                        show.DynamicInvoke(Running.Window.Handle);
                    }
                    keys.Clear();
                    Button(false);
                    Until(() => Mode == "Menu" || Mode == "PlayLevel");
                    if (Mode != "Menu") Press(Keys.Escape);
                    Until(() => Mode == "Menu");
                    while (MenuItem != 0) Press(Keys.Up);
                    test();
                }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                done.Set();
            });
            done.Wait();
            error?.Throw();
        }

        public static object Get(object o, string name)
        {
            for (Type t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
                object target = o is Type ? null : o;
                FieldInfo f = t.GetField(name, all);
                if (f != null) return f.GetValue(target);
                PropertyInfo p = t.GetProperty(name, all);
                if (p != null) return p.GetValue(target);
            }
            throw new MissingMemberException(name);
        }

        public static string Mode => Get(Running, "gameMode").ToString();
        public static int MenuItem => (int)Get(Running, "menuItem");
        public static LevelBlueprint Level => (LevelBlueprint)Get(Running, "activeLevel");
        public static Witch ActiveWitch => (Witch)Get(Running, "witch");
        public static object Cloud => Get(ActiveWitch, "cloud");
        public static bool Standing => (bool)Get(ActiveWitch, "standing");

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        static void Frame()
        {
            pumpEvents();
            Running.RunOneFrame();
        }

        /// <summary>Steps frames until the condition holds, failing after max frames.</summary>
        public static void Until(Func<bool> done, int max = 600)
        {
            for (int i = 0; !done(); i++)
            {
                Assert.True(i < max, "the game did not get there in " + max + " frames");
                Frame();
            }
        }

        public static void Key(Keys key, bool down)
        {
            if (down) keys.Add(key);
            else keys.Remove(key);
        }

        public static void Hold(Keys key, int frames)
        {
            Key(key, true);
            Frames(frames);
            Key(key, false);
            Frames(1);
        }

        public static void Press(Keys key) => Hold(key, 1);

        /// <summary>Enter on the menu item, then waits for level 1.</summary>
        public static void Start(int item)
        {
            Frames(1); // the menu's own frame sets the level back to the first
            for (int i = 0; i < item; i++) Press(Keys.Down);
            Press(Keys.Enter);
            Until(() => Mode == "PlayLevel" && Standing);
        }

        /// <summary>Drops the witch onto the level's goal ledge and waits for the next level or the menu.</summary>
        public static void Advance()
        {
            LevelBlueprint level = Level;
            Platform goal = level.Platforms.Single(p => p.FinalPlat);
            ActiveWitch.Position = goal.Position + new Vector2(10, -80);
            Until(() => Mode == "Menu" || (Mode == "PlayLevel" && Level != level));
        }

        /// <summary>Puts the witch at a spot and waits until she stands on the ledge below it.</summary>
        public static void Land(Vector2 at)
        {
            ActiveWitch.Position = at;
            Frames(2);
            Until(() => Standing);
        }

        /// <summary>Points the mouse at a spot of the game's screen.</summary>
        public static void Point(int x, int y)
        {
            Rectangle window = Running.Window.ClientBounds;
            Process.Start("xdotool", "mousemove " + (window.X + x) + " " + (window.Y + y)).WaitForExit();
            Frames(1);
            Assert.Equal(x, Mouse.GetState().X);
        }

        public static void Button(bool down)
        {
            Process.Start("xdotool", down ? "mousedown 1" : "mouseup 1").WaitForExit();
            Frames(1);
            Assert.Equal(down, Mouse.GetState().LeftButton == ButtonState.Pressed);
        }
    }
}
