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
    /// One real Game for the whole run, stepped frame by frame on one thread, as MonoGame needs.
    /// Keys go into MonoGame's own keyboard list; the mouse goes to the X server.
    /// </summary>
    static class Play
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static List<Keys> keys;
        public static Game Game;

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
                    if (Game == null)
                    {
                        Game = new Game();
                        Game.RunOneFrame();
                        keys = (List<Keys>)Get(typeof(Keyboard), "_keys");
                    }
                    keys.Clear();
                    Button(false);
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

        public static string Mode => Get(Game, "gameMode").ToString();
        public static int MenuItem => (int)Get(Game, "menuItem");
        public static LevelBlueprint Level => (LevelBlueprint)Get(Game, "activeLevel");
        public static Witch Witch => (Witch)Get(Game, "witch");
        public static object Cloud => Get(Witch, "cloud");
        public static bool Standing => (bool)Get(Witch, "standing");

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Game.RunOneFrame();
        }

        /// <summary>Steps frames until the condition holds, failing after max frames.</summary>
        public static void Until(Func<bool> done, int max = 600)
        {
            for (int i = 0; !done(); i++)
            {
                Assert.True(i < max, "the game did not get there in " + max + " frames");
                Game.RunOneFrame();
            }
        }

        public static void Hold(Keys key, int frames)
        {
            keys.Add(key);
            Frames(frames);
            keys.Remove(key);
            Frames(1);
        }

        public static void Press(Keys key) => Hold(key, 1);

        /// <summary>Enter on the menu item, then waits for level 1.</summary>
        public static void Start(int item)
        {
            for (int i = 0; i < item; i++) Press(Keys.Down);
            Press(Keys.Enter);
            Until(() => Mode == "PlayLevel" && Standing);
        }

        /// <summary>Drops the witch onto the level's goal ledge and waits for the next level or the menu.</summary>
        public static void Advance()
        {
            LevelBlueprint level = Level;
            Platform goal = level.Platforms.Single(p => p.FinalPlat);
            Witch.Position = goal.Position + new Vector2(10, -80);
            Until(() => Mode == "Menu" || (Mode == "PlayLevel" && Level != level));
        }

        /// <summary>Points the mouse at a spot of the game's screen.</summary>
        public static void Point(int x, int y)
        {
            Mouse.SetPosition(x, y);
            Frames(1);
        }

        public static void Button(bool down)
        {
            Process.Start("xdotool", down ? "mousedown 1" : "mouseup 1").WaitForExit();
            Assert.Equal(down, Mouse.GetState().LeftButton == ButtonState.Pressed);
        }
    }
}
