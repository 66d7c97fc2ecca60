/*
 * Drives the game's features end to end. The first test launches the built game as its own
 * process, finds its window with xdotool and reads it through ImageMagick's import as a PPM, which
 * Screenshot turns into a pixel lookup. Every other test runs through Play.Run on the one shared
 * in-process Game, starting on the menu with item 0 chosen; it presses keys, moves the X mouse,
 * steps frames and reads private fields with Get. Frame counts in the asserts hold because Play
 * allows one update per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static LeapOfFaith.Tests.Play;

namespace LeapOfFaith.Tests
{
    /// <summary>One test a job, in the order of the game's jobs.</summary>
    public class JobTests
    {
        [Fact]
        public void StartOpensTheWindowOnTheMenu()
        {
            // The game runs from the test output directory as a separate dotnet process, so the
            // test only sees it through its window.
            var game = Process.Start(new ProcessStartInfo("dotnet", "LeapOfFaith.dll") { WorkingDirectory = AppContext.BaseDirectory });
            try
            {
                Func<int, int, int> pixel = null;
                // Polls up to 100 times, 200 ms apart (about 20 seconds), until a visible window
                // of the process exists; if none appears, the first pixel read fails the test.
                for (int i = 0; i < 100 && pixel == null; i++)
                {
                    Thread.Sleep(200);
                    pixel = Screenshot(game.Id);
                }
                // A second to draw over what the screen showed where the window opened.
                Thread.Sleep(1000);
                // A crash during startup fails here rather than at a colour check.
                Assert.False(game.HasExited);
                // A fresh shot after the wait; the one from the loop only proved the window was
                // there.
                pixel = Screenshot(game.Id);
                Assert.Equal(0x3C2060, pixel(10, 10));
                // The three buttons, 50 px apart, the first chosen (tinted red).
                Assert.Equal(0xE80000, pixel(417, 546));
                Assert.Equal(0xE8E8E8, pixel(417, 596));
                Assert.Equal(0xE8E8E8, pixel(417, 646));
                // Each carries a dark label across its middle; "Exit" is the shortest.
                int[] ink = new[] { 561, 611, 661 }.Select(y =>
                {
                    // Scans 200 columns from x 412 along the label's row; the packed value falls
                    // under 0x404040 whenever the red byte is under 0x40, so red mostly decides
                    // what counts as dark.
                    var dark = Enumerable.Range(412, 200).Where(x => pixel(x, y) < 0x404040).ToList();
                    // The ink width is the span between the first and last dark column, e.g. dark
                    // at 450 and 540 gives 90, and 0 when none is dark.
                    return dark.Count == 0 ? 0 : dark.Last() - dark.First();
                }).ToArray();
                // Rejects a row with no label (0) and one dark across nearly all 200 columns.
                Assert.All(ink, width => Assert.InRange(width, 20, 190));
                // If the others are 150 and 160 wide, "Exit" must be under 75.
                Assert.True(ink[2] < ink[0] / 2 && ink[2] < ink[1] / 2);
            }
            finally
            {
                // Runs even when an assert fails, so no game window outlives the test.
                game.Kill();
            }
        }

        /// <summary>The visible game window as pixels (0xRRGGBB), or null while there is none.</summary>
        static Func<int, int, int> Screenshot(int pid)
        {
            // xdotool prints one window id per line for the process's visible windows; only the
            // first is used.
            var find = Process.Start(new ProcessStartInfo("xdotool", "search --onlyvisible --pid " + pid) { RedirectStandardOutput = true });
            string id = find.StandardOutput.ReadToEnd().Split('\n')[0];
            find.WaitForExit();
            // No window yet; the caller sleeps and asks again.
            if (id == "") return null;
            // import writes the window to standard output as a binary PPM with 8 bits per channel.
            var shot = Process.Start(new ProcessStartInfo("import", "-window " + id + " -depth 8 ppm:-") { RedirectStandardOutput = true });
            var bytes = new MemoryStream();
            // The output is read to the end before WaitForExit, so the child cannot stall on a
            // full pipe.
            shot.StandardOutput.BaseStream.CopyTo(bytes);
            shot.WaitForExit();
            byte[] ppm = bytes.ToArray();
            // Header "P6 width height 255", then one whitespace byte and the RGB rows.
            int start = 0;
            // Magic, width, height and maximum value, in that order.
            var fields = new string[4];
            for (int f = 0; f < 4; f++)
            {
                while (char.IsWhiteSpace((char)ppm[start])) start++;
                int end = start;
                while (!char.IsWhiteSpace((char)ppm[end])) end++;
                fields[f] = System.Text.Encoding.ASCII.GetString(ppm, start, end - start);
                start = end;
            }
            int width = int.Parse(fields[1]);
            // start stops on the whitespace byte after the maximum value; one step on is the first
            // red byte.
            start++;
            return (x, y) =>
            {
                // Three bytes a pixel, rows left to right; with width 1024, (10, 10) sits at start
                // + (10 * 1024 + 10) * 3 = start + 30750.
                int at = start + (y * width + x) * 3;
                return ppm[at] << 16 | ppm[at + 1] << 8 | ppm[at + 2];
            };
        }

        [Fact]
        public void MenuSelectionMovesOncePerPressAndWraps() => Run(() =>
        {
            // From item 0, Up wraps to the last item, 2; W and S act as Up and Down.
            Press(Keys.Up);
            Assert.Equal(2, MenuItem);
            Press(Keys.W);
            Assert.Equal(1, MenuItem);
            Press(Keys.Down);
            Assert.Equal(2, MenuItem);
            Press(Keys.S);
            // Down from item 2 wraps to 0.
            Assert.Equal(0, MenuItem);
            // Ten held frames move only from 0 to 1, so the menu moves on a press, not on every
            // frame the key is down.
            Hold(Keys.Down, 10);
            Assert.Equal(1, MenuItem);
        });

        [Fact]
        public void StartGameLoadsLevelOneInNormalMode() => Run(() =>
        {
            Start(0);
            Assert.IsType<Level1>(Level);
            // hardMode is an int: 0 here, 1 after choosing the second item.
            Assert.Equal(0, Game.hardMode);
        });

        [Fact]
        public void HardModeLoadsLevelOneWithEarlierChasersAndDearerRain() => Run(() =>
        {
            Start(1);
            Assert.IsType<Level1>(Level);
            Assert.Equal(1, Game.hardMode);
            Button(true);
            Until(() => (bool)Get(Cloud, "Raining"));
            // Starting rain leaves 89 to 90 in the store, against 94 to 95 in normal mode.
            Assert.InRange(ActiveWitch.RainStore, 89, 90);
            // Loads levels 2 to 5 apart from the running one; each crowd must wait 5000 while hard
            // mode is set.
            for (int i = 1; i <= 4; i++)
                Assert.Equal(5000, Get(LevelBlueprint.LoadLevel(i).Inquisition, "waitTime"));
        });

        [Fact]
        public void ExitOnTheThirdItemEndsTheGame() => Run(() =>
        {
            bool exiting = false;
            EventHandler<ExitingEventArgs> seen = (s, e) => exiting = true;
            // Detached before the assert so the shared Game keeps no handler for later tests.
            Running.Exiting += seen;
            // Two presses from item 0 reach the third item.
            Press(Keys.Down);
            Press(Keys.Down);
            Press(Keys.Enter);
            Running.Exiting -= seen;
            Assert.True(exiting);
        });

        [Fact]
        public void WitchWalksAndJumpsFromALedgeOntoAHiddenOne() => Run(() =>
        {
            Start(0);
            // Standing puts her Y 64.5 above the ledge's Y, as the later checks also assume.
            Assert.Equal(new Vector2(1000, 300 - 64.5f), ActiveWitch.Position);
            Hold(Keys.Right, 10);
            Assert.True(ActiveWitch.Position.X > 1040);
            Hold(Keys.A, 20);
            Assert.True(ActiveWitch.Position.X < 1000);
            Hold(Keys.Up, 3);
            Assert.True(ActiveWitch.Position.Y < 300 - 64.5f);
            // A second jump in midair must be refused.
            Assert.False(ActiveWitch.Jump());
            Until(() => Standing);
            // The hidden ledge at (900, 160) lets her through from below and holds her on top.
            Assert.Equal(160 - 64.5f, ActiveWitch.Position.Y);
        });

        [Fact]
        public void HoldingTheButtonRainsOnTheLedgesBelowAndDrainsTheStore() => Run(() =>
        {
            Start(0);
            Point(488, 300);
            // The cloud follows the pointer; waits until its X is within 15 of 488 - 75 = 413.
            Until(() => Math.Abs(((Drawable)Cloud).Position.X - (488 - 75)) <= 15);
            Button(true);
            Until(() => (bool)Get(Cloud, "Raining"));
            Assert.InRange(ActiveWitch.RainStore, 94, 95);
            // Ten more frames of rain must drain the store further.
            Frames(10);
            Assert.True(ActiveWitch.RainStore < 94);
            Platform below = Level.Platforms.Single(p => p.Position == new Vector2(900, 160));
            Assert.True(below.Rained);
            // The ledge under the cloud holds ten droplets; the high one at (1300, -250) stays
            // dry.
            Assert.Equal(10, ((IList)Get(below, "drops")).Count);
            Assert.False(Level.Platforms.Single(p => p.Position == new Vector2(1300, -250)).Rained);
            // An empty store stops the rain within two frames and dries the ledge.
            ActiveWitch.RainStore = 0;
            Frames(2);
            Assert.False((bool)Get(Cloud, "Raining"));
            Assert.False(below.Rained);
        });

        [Fact]
        public void RainOrbAddsThirtyOnceAndRainfallRainsOnEveryLedgeOnScreen() => Run(() =>
        {
            Start(0);
            PowerUp orb = Level.PowerUps.Single();
            // 80 + 30 would be 110; the store must stop at 100.
            ActiveWitch.RainStore = 80;
            ActiveWitch.Position = orb.Position;
            Frames(1);
            Assert.True(orb.IsUsed);
            Assert.Equal(100, ActiveWitch.RainStore);
            // Touching the used orb again leaves 50, so it gives once.
            ActiveWitch.RainStore = 50;
            ActiveWitch.Position = orb.Position;
            Frames(1);
            Assert.Equal(50, ActiveWitch.RainStore);

            // Added at her own spot, the Rainfall is picked up next frame and rains on every ledge
            // of the level.
            var rainfall = new Rainfall(ActiveWitch.Position);
            Level.PowerUps.Add(rainfall);
            Frames(1);
            Assert.True(rainfall.IsUsed);
            Assert.True((bool)Get(Cloud, "WideRain"));
            Assert.All(Level.Platforms, p => Assert.True(p.Rained));
        });

        [Fact]
        public void CheckpointMovesTheRespawnAndFallsAndEnemiesSendHerThere() => Run(() =>
        {
            Start(0);
            Platform checkpoint = Level.Platforms.Single(p => p.CheckPoint);
            Land(checkpoint.Position + new Vector2(10, -80));
            // The expected respawn: 37 right of the checkpoint's X, at standing height.
            var onCheckpoint = new Vector2(checkpoint.Position.X + 37, checkpoint.Position.Y - 64.5f);

            // Dropped below the starting ledge (Y 300), she must next stand on the checkpoint, so
            // the fall sent her there.
            Land(new Vector2(1000, 400));
            Assert.Equal(onCheckpoint, ActiveWitch.Position);

            // An enemy placed on the first ledge; landing on it must also send her to the
            // checkpoint.
            var enemy = new Plagued(Level.Platforms[0], "content\\plague");
            Level.Enemies.Add(enemy);
            Land(enemy.Position);
            Assert.Equal(onCheckpoint, ActiveWitch.Position);
        });

        [Fact]
        public void TheCrowdChasesAfterItsDelayAndCatchesHer() => Run(() =>
        {
            // Hard mode gives the 5000 wait; the chase is watched on level 2.
            Start(1);
            Advance();
            Inquisition crowd = Level.Inquisition;
            Vector2 from = crowd.Position;
            // Up to 400 frames; while waitTime is not negative the crowd must not have moved.
            Until(() =>
            {
                if ((int)Get(crowd, "waitTime") >= 0) Assert.Equal(from, crowd.Position);
                return crowd.Position != from;
            }, 400);
            // After ten more frames it has moved up only, X unchanged.
            Frames(10);
            Assert.True(crowd.Position.Y < from.Y);
            Assert.Equal(from.X, crowd.Position.X);

            Land(crowd.Position + new Vector2(300, 50));
            // Caught, she is set back on a ledge at Y 100, at X 1000.
            Assert.Equal(new Vector2(1000, 100 - 64.5f), ActiveWitch.Position);

            crowd.Position = new Vector2(512, -100);
            // A crowd at (512, -100) must end the game to the menu within three frames.
            Until(() => Mode == "Menu", 3);
        });

        [Fact]
        public void GoalLedgesLeadThroughAllFiveLevelsAndEscapeGoesBack() => Run(() =>
        {
            Start(0);
            foreach (Type next in new[] { typeof(Level2), typeof(Level3), typeof(Level4), typeof(Level5) })
            {
                Advance();
                Assert.IsType(next, Level);
            }
            // Level 5's goal leads back to the menu.
            Advance();
            Assert.Equal("Menu", Mode);

            Start(0);
            // Escape during a level returns to the menu within three frames.
            Press(Keys.Escape);
            Until(() => Mode == "Menu", 3);
        });

        [Fact]
        public void CameraFollowsAlongTheLevelAndNeverScrollsBeforeTheStart() => Run(() =>
        {
            Start(0);
            Frames(30);
            // At each level's start the camera rests at (512, -341).
            Assert.Equal(new Vector2(512, -341), Game.screenPosition);
            // Level 1 scrolls up: a higher witch lifts the camera past -441 with X fixed.
            ActiveWitch.Position = new Vector2(950, -580);
            Frames(60);
            Assert.True(Game.screenPosition.Y < -441);
            Assert.Equal(512, Game.screenPosition.X);

            Advance();
            Advance();
            Assert.IsType<Level3>(Level);
            Frames(30);
            Assert.Equal(new Vector2(512, -341), Game.screenPosition);
            // Level 3 scrolls sideways: X passes 612 while Y stays.
            ActiveWitch.Position = new Vector2(1560, 220);
            Frames(60);
            Assert.True(Game.screenPosition.X > 612);
            Assert.Equal(-341, Game.screenPosition.Y);
        });

        [Fact]
        public void LevelMusicStartsWithTheLevelAndStopSoundStopsIt() => Run(() =>
        {
            // The placeholder track lasts a second, so it is checked as soon as the level is made.
            Frames(1);
            // Enter on item 0 starts level 1 and its music.
            Press(Keys.Enter);
            // SoundManager's static list of instances still playing.
            var playing = (List<SoundEffectInstance>)Get(typeof(SoundManager), "playing");
            SoundEffectInstance once = playing.Single();
            Assert.Equal(SoundState.Playing, once.State);
            Assert.False(once.IsLooped);
            // The next level stops the one-shot track and leaves only a looped one in the list.
            Advance();
            Assert.Equal(SoundState.Stopped, once.State);
            SoundEffectInstance looped = playing.Single();
            Assert.True(looped.IsLooped);
            // StopSound stops the looped track and empties the list.
            SoundManager.StopSound();
            Assert.Equal(SoundState.Stopped, looped.State);
            Assert.Empty(playing);
        });
    }
}
