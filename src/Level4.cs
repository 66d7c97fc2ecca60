/*
 * Builds the fourth level, a horizontally scrolling course with the witch spawning at (530, 100).
 * The constructor fills the platform, enemy and power-up lists, chooses the Inquisition setting
 * from Game.hardMode, loads every platform texture and starts this level's music. The Plagued
 * enemy is attached to a platform by list index, so the order in which platforms are added
 * matters.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LeapOfFaith
{
    class Level4 : LevelBlueprint
    {
        public Level4()
        {
            direction = new Vector2(1, 0);
            spawn = new Vector2(530, 100);
            platforms = new System.Collections.Generic.List<Platform>();
            enemies = new System.Collections.Generic.List<Enemy>();
            powerups = new System.Collections.Generic.List<PowerUp>();
            if (Game.hardMode == 0)
            {
                // Normal mode passes 10000 and hard mode 5000; any other hardMode value leaves
                // inquisition null, which LevelBlueprint's Update and Draw skip.
                inquisition = new Inquisition(direction, 10000);
            }
            else if (Game.hardMode == 1)
            {
                inquisition = new Inquisition(direction, 5000);
            }
            background = new Background(Game.content.Load<Texture2D>("content\\sky_long"));

            //add platforms
            platforms.Add(new Platform(new Vector2(500, 200), true, true, "content\\plat_brick_vis_med"));

            platforms.Add(new Platform(new Vector2(700, 120), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(880, 0), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(1050, -70), true, true, "content\\plat_brick_vis_small"));

            platforms.Add(new Platform(new Vector2(1300, 100), false, false, "content\\plat_brick_invis_med"));

            platforms.Add(new Platform(new Vector2(1050, 200), false, false, "content\\plat_brick_invis_med"));

            platforms.Add(new Platform(new Vector2(1250, -200), false, false, "content\\plat_brick_invis_med"));

            // Placed 20 pixels right of and 50 pixels above the position of the platform added
            // just before it.
            powerups.Add(new Rainfall(new Vector2(1250 + 20, -200 - 50)));

            platforms.Add(new Platform(new Vector2(1570, -200), false, false, "content\\plat_brick_invis_med"));

            platforms.Add(new Platform(new Vector2(2050, 300), true, true, "content\\plat_brick_vis_large"));

            platforms.Add(new Platform(new Vector2(2325, 150), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(2325, 0), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(2325, -100), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(2500, -250), true, true, "content\\plat_brick_vis_med"));

            platforms.Add(new Platform(new Vector2(2650, 300), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(2800, 300), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(2950, 300), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(3100, 300), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(3275, 300), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(3425, 300), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(3400, 150), false, false, "content\\plat_brick_invis_med"));

            platforms.Add(new Platform(new Vector2(2900, -225), false, false, "content\\plat_brick_invis_med"));

            // Uses the Platform overload with an extra boolean; it is the only platform in this
            // level that does.
            platforms.Add(new Platform(new Vector2(3120, 0), true, true, true, "content\\plat_brick_vis_large"));

            // Runs after every platform is added; a platform added after this loop would have no
            // texture loaded.
            foreach (Platform p in platforms)
            {
                p.LoadTexture();
            }

            // Index 4 is the platform at (1300, 100); inserting or removing an earlier platform
            // would move this enemy onto a different one.
            enemies.Add(new Plagued(platforms[4], "content\\plague"));

            // Plays music[3] once without looping; SoundManager.LoadMusic must have run before
            // this constructor.
            SoundManager.PlayMusic(3, false);
        }
    }
}
