/*
 * A crowd sprite that waits a set number of milliseconds and then moves MoveRate pixels along a
 * fixed direction on each Update. The constructor picks the start point and texture from that
 * direction; any direction other than +X or +Y leaves it at the origin with no texture set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LeapOfFaith
{
    class Inquisition : Drawable
    {
        /// <summary>
        /// The field is static, so one value sets the step of every crowd. The step is applied per
        /// call and is not scaled by elapsed time.
        /// </summary>
        public static float MoveRate = 1;
        private Vector2 direction;
        private int waitTime;

        public Inquisition(Vector2 dir, int wait)
        {
            dir.Normalize();
            direction = dir;
            position = Vector2.Zero;
            if(direction == Vector2.UnitX)
            {
                position = new Vector2(-512, -341);
                tex = Game.content.Load<Texture2D>("content\\crowd");
            }
            else if(direction == Vector2.UnitY)
            {
                position = new Vector2(512, 341);
                tex = Game.content.Load<Texture2D>("content\\crowdHigh");
            }

            waitTime = wait;
        }

        public void Update(GameTime gameTime)
        {
            if(waitTime >= 0)
            {
                waitTime -= gameTime.ElapsedGameTime.Milliseconds;
            }
            // This only takes effect on the first Update. After the negation the direction is
            // -UnitY and never matches again, so a vertical crowd rises toward negative Y.
            if(direction == Vector2.UnitY)
                direction *= -1;
            if(waitTime < 0)
            {
                position += direction * MoveRate;
            }
        }
    }
}
