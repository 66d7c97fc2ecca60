/*
 * Builds the second level, a vertical climb. Depending on Game.hardMode it creates an Inquisition
 * with a 10000 or 5000 millisecond delay. It then lays a visible start platform, hidden ledges
 * rising to a visible checkpoint and a final platform, loads their textures and starts music track
 * 1.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LeapOfFaith
{
    class Level2 : LevelBlueprint
    {
        public Level2() : base()
        {
            direction = new Vector2(0, 1);
            spawn = new Vector2(1000, 0);
            // hardMode 1 halves the crowd's head start. Any value other than 0 or 1 assigns no
            // inquisition here.
            if (Game.hardMode == 0)
            {
                // With direction (0, 1), the Inquisition starts at (512, 341) with the crowdHigh
                // texture and, after its first Update, rises toward negative Y.
                inquisition = new Inquisition(direction, 10000);
            }
            else if (Game.hardMode == 1)
            {
                inquisition = new Inquisition(direction, 5000);
            }
            platforms = new List<Platform>();
            enemies = new List<Enemy>();
            powerups = new List<PowerUp>();

            background = new Background(Game.content.Load<Texture2D>("content\\levelTwo"));

            platforms.Add(new Platform(new Vector2(940, 100), true, false, "content\\plat_brick_vis_large")); //Start Platform
            // From the start, hidden ledges branch both ways: right through x 1200 to 1350, and
            // left through x 500 to 750. The paths meet again around x 1030.
            platforms.Add(new Platform(new Vector2(1200, 0), false,false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(1230, -130), false, false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(1350, -250), false, false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(750, 0), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(740, -150), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(600, -200), false, false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(500, -300), false, false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(750, -320), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(1030, -430), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(1030, -580), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(850, -680), false, false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(1030, -800), true, true, "content\\plat_brick_vis_med")); //checkpoint
            platforms.Add(new Platform(new Vector2(1200, -850), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(1320, -1000), false, false, "content\\plat_brick_invis_large"));
            platforms.Add(new Platform(new Vector2(850, -900), false, false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(850, -1050), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(900, -1200), false, false, "content\\plat_brick_invis_med"));
            // This final platform is the highest point at y -1300 and carries the portal.
            platforms.Add(new Platform(new Vector2(1200, -1300), true, false, true, "content\\plat_brick_vis_large"));
            

            // Textures are loaded only after every platform has been added, because the
            // constructors store names only.
            foreach(Platform plat in platforms)
                {
                    plat.LoadTexture();
                }

            SoundManager.PlayMusic(1,true);
        }
    }
}
