using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LeapOfFaith
{
    /// <summary>
    /// Update is abstract, so every enemy must supply its per-frame behaviour.
    /// </summary>
    abstract class Enemy : Drawable
    {
        //An enemy is any thing that inferfaces with the witch,
        //and has a special relationship with her.
        //contains most of the interaction with her, though most is initiated by witch
        public abstract void Update();
    }
}
