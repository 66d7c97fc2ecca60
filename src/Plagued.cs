using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace LeapOfFaith
{
    /// <summary>
    /// An enemy that walks back and forth along the top of one platform.
    /// </summary>
    class Plagued : Enemy 
    { 
        //Fields
        Platform platform;
        bool direction;

       //Constructor
        public Plagued(Platform plat, string tex)
        {
            platform = plat;
           direction = true;
            LoadTexture(tex);
            // Texture is the enemy's own, loaded just above; its height stands the enemy on the
            // ledge's top edge, so the platform's texture is needed only from Update on.
            position = platform.Position + new Vector2(0, -Texture.Height);
        }

        /// <summary>
        /// Updates the Plagued
        /// </summary>
       public override void  Update()
       {
           if (direction)
           {
               position.X += 1;
           }
           if (!direction)
           {
               position.X -= 1;
           }
           // The right turning point keeps the whole sprite on the ledge. For example, a 200 px
           // ledge at x 700 with a 40 px sprite turns at x 860.
           if (position.X >= platform.Position.X + platform.Texture.Width - tex.Width)
           {
               direction = false;
           }
           if (position.X <= platform.Position.X)
           {
               direction = true;
           }
       }

       /// <summary>
       /// Draws the Plagued
       /// </summary>
       public override void Draw(SpriteBatch sb, Vector2 screenTransform)
        {
            if (direction)
            {
                sb.Draw(tex, position - screenTransform, Color.White);
            }
            if (!direction)
            {
                // Moving left draws the sprite mirrored. A destination rectangle is needed to pass
                // SpriteEffects, and it truncates the position to whole pixels.
                sb.Draw(tex, new Rectangle((int)(position.X - screenTransform.X), (int)(position.Y - screenTransform.Y), tex.Width, tex.Height), null, Color.White, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);
            }
        }
    }
}
