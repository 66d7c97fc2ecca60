/*
 * Draws one background texture behind the level, repeating it so it scrolls with the camera offset
 * given to draw each frame. While StatFlag is clear the texture wraps in X and, when X does not
 * wrap, in Y. Once StatFlag is set, the bottom screen-sized block of the texture is held at the
 * world height in Statloc instead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LeapOfFaith
{
    class Background
    {
        Texture2D backgroundImage;
        bool statFlag;//Status Flag, ends the sideways scrolling when set.
        Vector2 statloc;//Location to stay at.

        public bool StatFlag
        {
            get
            {
                return statFlag;
            }
            set
            {
                statFlag = value;
            }
        }

        public Vector2 Statloc
        {
            get
            {
                return statloc;
            }
            set
            {
                statloc = value;
            }
        }
        /// <summary>
        /// Basic constructor.
        /// </summary>
        /// <param name="texture">Texture used.</param>
        public Background(Texture2D texture)
        {
            backgroundImage = texture;
            // The scrolling mode is the default until a caller sets StatFlag.
            statFlag = false;
        }

        /// <summary>
        /// Draws background relative to the offset
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="offset">2D vector that represents the camera.</param>
        public void draw(SpriteBatch spriteBatch, Vector2 offset)
        {
            int widthCutoff = 0;
            int heightCutoff = 0;
            // This is the left edge of the visible window inside the texture. C# % keeps the
            // dividend's sign, so the value is negative when offset.X is below 512. For example, a
            // 2048-wide texture and an offset.X of 2000 give 1488.
            int widthCalcStart = ((int)offset.X - 512) % backgroundImage.Width;
            // Adding the texture height before the modulo keeps this non-negative unless offset.Y
            // is below 341 minus the texture height.
            int heightCalcStart = ((int)offset.Y + (backgroundImage.Height - 341)) % backgroundImage.Height;

            // This case is taken when the window runs past the texture's right edge. Continuing
            // the example with a 1024-wide screen, 1488 + 1024 - 2048 = 464 columns must come from
            // the texture's left edge.
            if (widthCalcStart + (int)CONSTANTS.ScreenWidth > backgroundImage.Width)
            {
                widthCutoff = (int)CONSTANTS.ScreenWidth + widthCalcStart - backgroundImage.Width;
            }
            else if (heightCalcStart < 0)
            {
                heightCutoff = -heightCalcStart;
            }

            if (!statFlag)
            {
                // Destination and source rectangles have equal size, so the texture is copied
                // unscaled.
                spriteBatch.Draw(backgroundImage, new Rectangle(0, 0, (int)CONSTANTS.ScreenWidth - widthCutoff, (int)CONSTANTS.ScreenHeight), new Rectangle(widthCalcStart, heightCalcStart, (int)CONSTANTS.ScreenWidth - widthCutoff, (int)CONSTANTS.ScreenHeight), Color.White);
                if (widthCutoff > 0)
                {
                    // Fills the right-hand strip with the texture's first widthCutoff columns,
                    // which makes the horizontal repeat seamless.
                    spriteBatch.Draw(backgroundImage, new Rectangle((int)CONSTANTS.ScreenWidth - widthCutoff, 0, widthCutoff, (int)CONSTANTS.ScreenHeight), new Rectangle(0, 0, widthCutoff, (int)CONSTANTS.ScreenHeight), Color.White);
                }
                if (heightCutoff > 0)
                {
                    spriteBatch.Draw(backgroundImage, new Rectangle(0, 0, (int)CONSTANTS.ScreenWidth, heightCutoff), new Rectangle(0, backgroundImage.Height - heightCutoff, (int)CONSTANTS.ScreenWidth, heightCutoff), Color.White);
                }
            }
            else
            {
                // Always samples from texture x 0. It is shifted by statloc.Y - offset.Y, so the
                // image keeps a fixed world height while the camera moves.
                spriteBatch.Draw(backgroundImage, new Rectangle(0, (int)statloc.Y - (int)offset.Y, (int)CONSTANTS.ScreenWidth, (int)CONSTANTS.ScreenHeight), new Rectangle(0, backgroundImage.Height - (int)CONSTANTS.ScreenHeight, (int)CONSTANTS.ScreenWidth, (int)CONSTANTS.ScreenHeight), Color.White);
            }
        }
    }
}
