/*
 * Builds the fifth level, a vertically scrolling castle climb with the witch spawning at (1000,
 * 0). Besides the base background it keeps two extra backgrounds marked with StatFlag and given a
 * Statloc, which DrawExtra draws after the base background and before the platforms. The
 * constructor adds platforms in order, attaches Plagued enemies to some of them by list index,
 * loads every platform texture and starts looping music. An Inquisition is created only in hard
 * mode.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LeapOfFaith
{
    class Level5 : LevelBlueprint
    {
        /// <summary>
        /// Drawn only by DrawExtra; the base class does not hold these two.
        /// </summary>
        Background backgroundBottom;
        Background backgroundTop;
        public Level5()
        {
            direction = new Vector2(0, 1);
            spawn = new Vector2(1000, 0);
            platforms = new System.Collections.Generic.List<Platform>();
            enemies = new System.Collections.Generic.List<Enemy>();
            powerups = new System.Collections.Generic.List<PowerUp>();
            // Unlike Level4 there is no normal-mode Inquisition: with hardMode 0 the field stays
            // null, and LevelBlueprint skips it in Update and Draw.
            if (Game.hardMode == 1)
            {
                inquisition = new Inquisition(direction, 5000);
            }
            backgroundBottom = new Background(Game.content.Load<Texture2D>("content\\castlebase"));
            backgroundBottom.StatFlag = true;
            // This Statloc of (0, -341) matches the camera's starting Y, while the top piece is
            // set at -3000.
            backgroundBottom.Statloc = new Vector2(0, -1 * 341);

            background = new Background(Game.content.Load<Texture2D>("content\\castleFiller"));

            backgroundTop = new Background(Game.content.Load<Texture2D>("content\\castleTop"));
            backgroundTop.StatFlag = true;
            backgroundTop.Statloc = new Vector2(0, -3000);

            //add plaforms start
            //leading up to checkpoint
            platforms.Add(new Platform(new Vector2(960, 100), true, true, "content\\plat_brick_vis_large"));

            platforms.Add(new Platform(new Vector2(780, 0), false, false, "content\\plat_brick_invis_large"));
            // Each Plagued is added right after its platform, so its index is the list count minus
            // one; here index 1 is the platform at (780, 0).
            enemies.Add(new Plagued(platforms[1], "content\\plague"));

            platforms.Add(new Platform(new Vector2(600, -130), false, false, "content\\plat_brick_invis_large"));
            enemies.Add(new Plagued(platforms[2], "content\\plague"));

            platforms.Add(new Platform(new Vector2(830, -270), false, false, "content\\plat_brick_invis_large"));
            enemies.Add(new Plagued(platforms[3], "content\\plague"));

            platforms.Add(new Platform(new Vector2(590, -400), false, false, "content\\plat_brick_invis_large"));
            enemies.Add(new Plagued(platforms[4], "content\\plague"));

            platforms.Add(new Platform(new Vector2(850, -550), true, true, "content\\plat_brick_vis_small"));

            //leading after checkpoint
            platforms.Add(new Platform(new Vector2(1380, 100), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(1450, -50), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(1350, -200), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(1200, -300), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(1000, -440), false, false, "content\\plat_brick_invis_large"));
            // Index 10 is the platform at (1000, -440), the eleventh one added.
            enemies.Add(new Plagued(platforms[10], "content\\plague"));

            platforms.Add(new Platform(new Vector2(550, -650), false, false, "content\\plat_brick_invis_med"));

            platforms.Add(new Platform(new Vector2(700, -820), false, false, "content\\plat_brick_invis_large"));
            enemies.Add(new Plagued(platforms[12], "content\\plague"));

            platforms.Add(new Platform(new Vector2(950, -820), false, false, "content\\plat_brick_invis_large"));
            enemies.Add(new Plagued(platforms[13], "content\\plague"));

            platforms.Add(new Platform(new Vector2(1200, -820), false, false, "content\\plat_brick_invis_large"));
            enemies.Add(new Plagued(platforms[14], "content\\plague"));

            platforms.Add(new Platform(new Vector2(1400, -940), true, true, "content\\plat_brick_vis_large"));

            platforms.Add(new Platform(new Vector2(1230, -1100), false, false, "content\\plat_brick_invis_small"));
            // Placed 20 pixels right of and 50 pixels above the platform just added.
            powerups.Add(new Rainfall(new Vector2(1230 + 20, -1100 - 50)));

            platforms.Add(new Platform(new Vector2(1000, -1220), false, false, "content\\plat_brick_invis_med"));

            platforms.Add(new Platform(new Vector2(720, -1120), false, false, "content\\plat_brick_invis_med"));

            platforms.Add(new Platform(new Vector2(580, -1250), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(520, -1400), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(640, -1530), false, false, "content\\plat_brick_invis_small"));
            // This orb sits 30 pixels above its platform, closer than the Rainfall pickups at 50.
            powerups.Add(new RainOrb(new Vector2(640 + 20, -1530 - 30)));

            platforms.Add(new Platform(new Vector2(730, -1660), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(850, -1780), false, false, "content\\plat_brick_invis_med"));

            platforms.Add(new Platform(new Vector2(850, -1930), false, false, "content\\plat_brick_invis_med"));

            platforms.Add(new Platform(new Vector2(850, -2080), false, false, "content\\plat_brick_invis_med"));

            platforms.Add(new Platform(new Vector2(680, -2200), false, false, "content\\plat_brick_invis_small"));

            platforms.Add(new Platform(new Vector2(850, -2350), false, false, "content\\plat_brick_invis_large"));

            // Last platform, and the only one in this level using the overload with the extra
            // boolean.
            platforms.Add(new Platform(new Vector2(1340, -2130), true, true, true, "content\\plat_brick_vis_med"));


            // Runs after all platforms are added, so each one has its texture before the first
            // draw.
            foreach (Platform p in platforms)
            {
                p.LoadTexture();
            }

            // Plays music[4] on a loop until SoundManager.StopSound runs, which Game calls when
            // the level is unloaded or the game returns to the menu.
            SoundManager.PlayMusic(4, true);
        }

        /// <summary>
        /// Game.Draw calls this after the base background and before the platforms, so both pieces
        /// appear behind the platforms; the top piece is drawn over the bottom one where they
        /// overlap.
        /// </summary>
        public override void DrawExtra(SpriteBatch sb, Vector2 screenTransform)
        {
            backgroundBottom.draw(sb, screenTransform);
            backgroundTop.draw(sb, screenTransform);
        }
    }
}
