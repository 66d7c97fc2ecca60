/*
 * Builds the first level: it sets the layout direction and spawn point, lays a visible brick
 * floor, then stacks mostly hidden platforms upward to a final platform. It also places one
 * RainOrb, loads every platform texture once the list is complete, and starts music.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LeapOfFaith
{
    class Level1 : LevelBlueprint
    {
        public Level1()
        {
            // This constructor assigns no inquisition, unlike Level2 and Level3.
            direction = new Vector2(0, 1);
            // The spawn point sits above the brick floor laid at y 300 below.
            spawn = new Vector2(1000, 200);
            platforms = new List<Platform>();
            enemies = new List<Enemy>();
            powerups = new List<PowerUp>();
            background = new Background(Game.content.Load<Texture2D>("content\\levelOne"));
            

            // The floor is eleven medium bricks placed every 100 units from x 500 to x 1500, all
            // at y 300.
            platforms.Add(new Platform(new Vector2(500, 300), true, false, "content\\plat_brick_vis_med"));
            platforms.Add(new Platform(new Vector2(600, 300), true, false, "content\\plat_brick_vis_med"));
            platforms.Add(new Platform(new Vector2(700, 300), true, false, "content\\plat_brick_vis_med"));
            platforms.Add(new Platform(new Vector2(800, 300), true, false, "content\\plat_brick_vis_med"));
            platforms.Add(new Platform(new Vector2(900, 300), true, false, "content\\plat_brick_vis_med"));
            platforms.Add(new Platform(new Vector2(1000, 300), true, false, "content\\plat_brick_vis_med"));
            platforms.Add(new Platform(new Vector2(1100, 300), true, false, "content\\plat_brick_vis_med"));
            platforms.Add(new Platform(new Vector2(1200, 300), true, false, "content\\plat_brick_vis_med"));
            platforms.Add(new Platform(new Vector2(1300, 300), true, false, "content\\plat_brick_vis_med"));
            platforms.Add(new Platform(new Vector2(1400, 300), true, false, "content\\plat_brick_vis_med"));
            platforms.Add(new Platform(new Vector2(1500, 300), true, false, "content\\plat_brick_vis_med"));
            
            // From here on, platforms are hidden because the second argument is false, and they
            // climb toward negative Y. Platform.Draw shows a hidden platform only while its
            // Touching flag is set.
            platforms.Add(new Platform(new Vector2(900, 160), false,false, "content\\plat_brick_invis_large"));

            platforms.Add(new Platform(new Vector2(700, 50), false,false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(950, -40), false,false, "content\\plat_brick_invis_med"));

            platforms.Add(new Platform(new Vector2(500, -50), false,false, "content\\plat_brick_invis_large"));
            
            platforms.Add(new Platform(new Vector2(500, -200), false,false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(975, -170), false, false, "content\\plat_brick_invis_large"));
            // The RainOrb is placed 80 units above the y of the large platform at (975, -170).
            powerups.Add(new RainOrb(new Vector2(1000,-250)));
            platforms.Add(new Platform(new Vector2(1300, -250), false, false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(1325, -350), true,true, "content\\plat_brick_vis_small")); //check point
            platforms.Add(new Platform(new Vector2(1200, -450), false, false, "content\\plat_brick_invis_small"));
            platforms.Add(new Platform(new Vector2(900, -500), false,false, "content\\plat_brick_invis_large"));

            platforms.Add(new Platform(new Vector2(1350, -559), false, false, "content\\plat_brick_invis_med"));
            platforms.Add(new Platform(new Vector2(700, -600), false, false, "content\\plat_brick_invis_small"));
            // In the five-argument constructor, the fourth argument marks the final platform,
            // which also loads and draws the portal.
            platforms.Add(new Platform(new Vector2(700, -750), true, false,true, "content\\plat_brick_vis_large")); //Final plat
            
            // The platform constructors only store the texture name, so each texture is loaded
            // here. Draw relies on this having run.
            foreach(Platform plat in platforms)
            {
                plat.LoadTexture();
            }

            // Starts music track 0. Level2 and Level3 pass true as the second argument instead.
            SoundManager.PlayMusic(0, false);
        }
    }

    
}
