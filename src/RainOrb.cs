/*
 * A pickup that adds 30 to the witch's rain store through Witch.AddRain. It loads its own texture
 * when built. Once it is marked used it is no longer drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LeapOfFaith
{
    class RainOrb : PowerUp
    {
        static float Value = 30;

        public RainOrb(Vector2 pos)
        {
            position = pos;
            isUsed = false;
            imageName = "content\\power_water";
            LoadTexture(imageName);
        }

        public override void Effect(Witch witch)
        {
            witch.AddRain(Value);
        }

        public override void Draw(SpriteBatch sb, Vector2 screenTransform)
        {
            if (!isUsed) 
            { 
                    base.Draw(sb, screenTransform); 
            }
        }
    }
}
