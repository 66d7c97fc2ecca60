using Microsoft.Xna.Framework;

namespace LeapOfFaith
{
    /// <summary>
    /// A pickup applies its effect once; IsUsed marks that it has been spent.
    /// </summary>
    abstract class PowerUp : Drawable
    {
        //Power-ups contain the band of the interaction, and are only used once
        //done via boolean called isUsed
        protected bool isUsed;
        protected string imageName;

        public bool IsUsed
        {
            get { return isUsed; }
            set { isUsed = value; }
        }

        public virtual void Effect(Witch witch)
        {
            //to be used by deriveds
        }

        public virtual void Update()
        {
            //to be used by deriveds
        }
    }
}
