/*
 * Builds the third level, which runs horizontally. Its direction (1, 0) makes the optional
 * Inquisition start at (-512, -341) with the crowd texture and advance toward positive X.
 * Platforms lead rightward from the start through a checkpoint to the final platform at x 2550,
 * then the level loads their textures and starts music track 2.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LeapOfFaith
{
    class Level3 : LevelBlueprint
    {
        public Level3() : base()
        {
            direction = new Vector2(1, 0);
            spawn = new Vector2(530, -100);
            platforms = new List<Platform>();
            enemies = new List<Enemy>();
            powerups = new List<PowerUp>();
            // The delay is 10000 ms on hardMode 0 and 5000 ms on hardMode 1. Other values leave
            // the inquisition unassigned here.
            if( Game.hardMode == 0)
            {
                inquisition = new Inquisition(direction, 10000);
            }
            else if (Game.hardMode == 1)
            {
                inquisition = new Inquisition(direction, 5000);
            }
            

            background = new Background(Game.content.Load<Texture2D>("content\\sky_long"));

          platforms.Add(new Platform(new Vector2(500, 0), true, false, "content\\plat_brick_vis_med")); //Start
            platforms.Add(new Platform(new Vector2(750, -100), false, false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(1100, 150), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(1300, 50), false, false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(1550, 300), true, true, "content\\plat_brick_vis_med")); // checkpoint
            platforms.Add(new Platform(new Vector2(1700, 200), false, false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(1850, 50), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(1730, -50), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(1550, -170), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(1800, -250), false, false, "content\\plat_brick_invis_large"));
            // This hidden ledge, placed below and just left of the final platform, is the last
            // step before it.
            platforms.Add(new Platform(new Vector2(2350, 300), false, false, "content\\plat_brick_invis_large"));
            platforms.Add(new Platform(new Vector2(2550, 200), true, false, true, "content\\plat_brick_vis_large"));

            // Textures must be loaded before the first Draw.
            foreach(Platform plat in platforms)
            {
                plat.LoadTexture();
            }

            SoundManager.PlayMusic(2,true);
        }
    }
}
