/*
 * Builds a horizontal test layout of nine platforms using the large brick texture. It adds one
 * Plagued enemy bound to a ledge and places a RainOrb and a Rainfall pickup. No background is
 * assigned in this constructor.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace LeapOfFaith
{
    class ProtoLevel : LevelBlueprint
    {
        public ProtoLevel()
        {
            direction = new Vector2(1, 0);
            spawn = new Vector2(650, 0);
            platforms = new List<Platform>();
            enemies = new List<Enemy>();
            powerups = new List<PowerUp>();
            platforms.Add(new Platform(new Vector2(100, 130), false, false, "content\\plat_brick_invis_large"));
            platforms.Add(new Platform(new Vector2(500, 130), false, false, "content\\plat_brick_invis_large"));
            platforms.Add(new Platform(new Vector2(900, 130), false, false, "content\\plat_brick_invis_large"));
            // This platform is visible, even though its texture name is the hidden variant.
            platforms.Add(new Platform(new Vector2(700, 130), true, false, "content\\plat_brick_invis_large"));
            platforms.Add(new Platform(new Vector2(700, -100), false, false, "content\\plat_brick_invis_large"));
            platforms.Add(new Platform(new Vector2(700, -250), false, false, "content\\plat_brick_invis_large"));
            platforms.Add(new Platform(new Vector2(1300, 130), false, false, "content\\plat_brick_invis_large"));
            // The five-argument form marks this as the final platform, so LoadTexture also loads
            // the portal for it.
            platforms.Add(new Platform(new Vector2(1500, 130), true,false, true, "content\\plat_brick_invis_large"));
            platforms.Add(new Platform(new Vector2(1100, 240), false, false, "content\\plat_brick_invis_large"));
            
            

            // Textures are loaded before the Plagued is built; it reads platforms[4].Texture from
            // its first Update.
            foreach(Platform plat in platforms)
            {
                plat.LoadTexture();
            }

            // platforms[4] is the hidden ledge at (700, -100). The index follows the order of the
            // Adds above, so reordering them moves the enemy.
            enemies.Add(new Plagued(platforms[4], "content\\grumble"));
            powerups.Add(new RainOrb(new Vector2(500, 100)));
            powerups.Add(new Rainfall(new Vector2(1000, 100)));
        }
    }
}
