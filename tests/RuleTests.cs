/*
 * Checks the rules behind the jobs, mostly on objects made by hand and stepped directly rather
 * than through whole game frames: level-loading bounds, an enemy's patrol, droplets on a rained
 * ledge, timed wide rain and the held jump key. All still go through Play.Run, so each one runs on
 * the game's thread after the shared game has reached the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static LeapOfFaith.Tests.Play;

namespace LeapOfFaith.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void LoadLevelOutsideZeroToFourGivesNoLevel() => Run(() =>
        {
            // Valid level indices are 0 to 4.
            Assert.Null(LevelBlueprint.LoadLevel(-1));
            Assert.Null(LevelBlueprint.LoadLevel(5));
        });

        [Fact]
        public void AnEnemyTurnsAtBothEndsOfItsLedge() => Run(() =>
        {
            var ledge = new Platform(new Vector2(700, 100), false, false, "content\\plat_brick_invis_large");
            ledge.LoadTexture();
            var enemy = new Plagued(ledge, "content\\plague");
            // The enemy starts at the ledge's X, 40 above its Y.
            Assert.Equal(new Vector2(700, 60), enemy.Position);
            var xs = new List<float>();
            for (int i = 0; i < 400; i++)
            {
                enemy.Update();
                xs.Add(enemy.Position.X);
            }
            // Across 400 updates X spans 700 to 860, so it turns at both ends, and it ends at 780.
            Assert.Equal(860, xs.Max());
            Assert.Equal(700, xs.Min());
            Assert.Equal(780, xs.Last());
        });

        [Fact]
        public void ARainedLedgeKeepsTenDropletsInItsRangeAndDropsThemAfter() => Run(() =>
        {
            var ledge = new Platform(new Vector2(700, 100), false, false, "content\\plat_brick_invis_large");
            ledge.LoadTexture();
            ledge.Rained = true;
            // Droplets must stay within X 750 to 799 on every 100 ms update, ten at a time.
            ledge.setVisibleRange(750, 800);
            var frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100));
            var drops = (IList)Get(ledge, "drops");
            for (int i = 0; i < 20; i++)
            {
                ledge.Update(frame);
                Assert.Equal(10, drops.Count);
                Assert.All(drops.Cast<Drawable>(), d => Assert.InRange(d.Position.X, 750, 799));
            }
            // Drying clears the droplets on the next update.
            ledge.Rained = false;
            ledge.Update(frame);
            Assert.Empty(drops);
        });

        [Fact]
        public void WideRainEndsWhenItsTimeRunsOut() => Run(() =>
        {
            Start(0);
            ActiveWitch.wideRain(0.1f);
            Frames(1);
            Assert.True(Level.Platforms.All(p => p.Rained));
            // A duration of 0.1 must run out within 12 frames and dry every ledge.
            Until(() => !(bool)Get(Cloud, "WideRain"), 12);
            Assert.DoesNotContain(Level.Platforms, p => p.Rained);
        });

        [Fact]
        public void AHeldJumpKeyGivesOneJumpUntilItIsReleased() => Run(() =>
        {
            Start(0);
            Land(new Vector2(1400, 200));
            float floor = ActiveWitch.Position.Y;
            // Held for 20 frames she rises over 50; after 50 more frames with W still held she is
            // back on the floor, and only a fresh press jumps again.
            Key(Keys.W, true);
            Frames(20);
            Assert.True(ActiveWitch.Position.Y < floor - 50);
            Frames(50);
            Assert.Equal(floor, ActiveWitch.Position.Y);
            Key(Keys.W, false);
            Frames(1);
            Hold(Keys.W, 3);
            Assert.True(ActiveWitch.Position.Y < floor);
        });
    }
}
