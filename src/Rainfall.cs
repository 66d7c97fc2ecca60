/*
 * A pickup that, when applied to a Witch, calls wideRain with a fixed duration, and that stops
 * being drawn once isUsed is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace LeapOfFaith
{
    class Rainfall : PowerUp
    {
        /// <summary>
        /// This value is static and shared by every Rainfall. It is passed unchanged to wideRain.
        /// </summary>
        private static float _duration = 5.0f;
        public Rainfall(Vector2 pos)
        {
            position = pos;
            isUsed = false;
            imageName = ("content\\power_rain");
            LoadTexture(imageName);
        }

        public override void Effect(Witch witch)
        {
            witch.wideRain(_duration);
        }

        public override void Draw(SpriteBatch sb, Vector2 screenTransform)
        {
            // A used pickup stays in the list but is no longer drawn.
            if (!isUsed)
            {
                base.Draw(sb, screenTransform);
            }
        }
    }
}
