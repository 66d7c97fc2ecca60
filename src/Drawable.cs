using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace LeapOfFaith
{
    /// <summary>
    /// Base for every visible element. Positions are in world space and Draw subtracts the camera.
    /// </summary>
    abstract class Drawable
    {
        //any visable element of the game should be a subclass of drawable
        protected Vector2 position;
        protected Texture2D tex;
        protected Texture2D[] textureArray;
        protected int frameUpdate;
        int frameIndex;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; } 
        }

        public Texture2D Texture
        {
            get { return tex; }
            set { tex = value; }
        }

        public int FrameUpdate
        {
            get { return frameUpdate; }
        }

        public virtual void Draw(SpriteBatch sb, Vector2 screenTransform)
        {
            //method located in subclass to draw object
            sb.Draw(tex, position - screenTransform, Color.White);
        }

        public virtual void LoadTexture(string file)
        {
            //sets a single image to the image in the string given
            Texture = Game.content.Load<Texture2D>(file);
        }

        /// <summary>
        /// Replaces any single texture with frame 0 of the sequence; an empty array throws here.
        /// </summary>
        public virtual void LoadTexture(string[] files)
        {
            //creates an animatedTexture based on a series of images
            textureArray = new Texture2D[files.Length];
            int i = 0;
            foreach (string file in files)
            {
                textureArray[i] = Game.content.Load<Texture2D>(file);
                i++;
            }
            frameIndex = 0;
            tex = textureArray[frameIndex];
        }

        /// <summary>
        /// Moves to the next frame and wraps to 0 after the last; without a frame sequence it does
        /// nothing.
        /// </summary>
        public virtual void ScrollAnimation()
        {
            //advances one animation

            if (textureArray != null)
            {
                frameIndex = (frameIndex + 1 == textureArray.Length) ? 0 : frameIndex + 1;
                tex = textureArray[frameIndex];
            }
        }
    }
}
