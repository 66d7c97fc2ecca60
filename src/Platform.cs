/*
 * A ledge that is either always drawn or, when hidden, drawn only while Touching is set. It can be
 * flagged as a checkpoint or as the final platform, which also draws a portal centred above it.
 * While Rained is set, Update keeps ten animated droplets spawning at random X positions between
 * the bounds set by setVisibleRange. The named constructors only record the texture name, so
 * LoadTexture must be called before Draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LeapOfFaith
{
    class Platform : Drawable
    {
        private bool visible;
        /// <summary>
        /// These bounds are used as Random.Next(xStart, xEnd), which needs xStart &lt;= xEnd. If
        /// setVisibleRange is never called, both are 0 and every drop spawns at x 0.
        /// </summary>
        private int xStart;
        private int xEnd;
        private bool touching;
        private bool rained;
        private bool checkPoint;
        private bool finalPlat;
        private Texture2D portal;
        List<Dropplet> drops;
        private string textName;
        private Random r = new Random();


        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        public bool CheckPoint
        {
            get
            {
                return checkPoint;
            }
            set
            {
                checkPoint = value;
            }
        }

        public bool Touching
        {
            get
            {
                return touching;
            }
            set
            {
                touching = value;
            }
        }

        public bool Rained
        {
            get
            {
                return rained;
            }
            set
            {
                rained = value;
            }
        }

        public bool FinalPlat
        {
            get
            {
                return finalPlat;
            }
        }

        /// <summary>
        /// This constructor leaves checkPoint at false and stores no texture name.
        /// </summary>
        public Platform(Vector2 pos, bool vis)
        {
            position = pos;
            visible = vis;
            rained = false;
            touching = false;
            drops = new List<Dropplet>();
            finalPlat = false;
        }
        

        public Platform(Vector2 pos, bool vis, bool check, String name) //does not have texture loaded
        {
            position = pos;
            visible = vis;
            rained = false;
            touching = false;
            checkPoint = check;
            drops = new List<Dropplet>();
            textName = name;
            finalPlat = false;
        }
        public Platform(Vector2 pos, bool vis, bool check, bool final, String name) //does not have texture loaded
        {
            position = pos;
            visible = vis;
            rained = false;
            touching = false;
            checkPoint = check;
            drops = new List<Dropplet>();
            textName = name;
            finalPlat = final;
        }
        

        /// <summary>
        /// While rained, the list holds exactly ten drops after each call. Dead drops are removed
        /// and the list is topped back up with new ones at the platform's top Y.
        /// </summary>
        public void Update(GameTime gameTime)
        {
          
            if (rained)
            {
                if (drops.Count == 0)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        Dropplet d = new Dropplet();
                        d.Position = new Vector2(r.Next(xStart, xEnd), position.Y);
                        drops.Add(d);
                    }
                }
                // Drops are aged before the removal pass, so a drop whose lifespan runs out this
                // frame is replaced in the same frame.
                foreach (Dropplet d in drops)
                    d.update(gameTime);
                drops.RemoveAll(IsDropDead);
                while(drops.Count < 10)
                {
                    Dropplet d = new Dropplet();
                    d.Position = new Vector2(r.Next(xStart, xEnd), position.Y);
                    drops.Add(d);
                }
            }

            if (!rained)
            {
                // The i--, i++ pair leaves i at 0, so this removes the first drop repeatedly until
                // the list is empty.
                for (int i = 0; i < drops.Count; i--, i++)
                {
                    drops.RemoveAt(i);
                }
            }


        }

        /// <summary>
        /// A drop counts as dead only once its lifespan is strictly below zero.
        /// </summary>
        private bool IsDropDead(Dropplet d)
        {
            return d.LifeSpan < 0;
        }

        /// <summary>
        /// Sets the X range for drop spawning. The upper bound is exclusive.
        /// </summary>
        public void setVisibleRange(int minX, int maxX)
        {
            xStart = minX;
            xEnd = maxX;
        }

        public override void Draw(SpriteBatch sb, Vector2 screenTransform)
        {
            if (visible)
            {
                sb.Draw(tex, position - screenTransform, Color.White);
            }
            else if (touching)
            {
                sb.Draw(tex, position - screenTransform, Color.White);
            }
            if (rained)
            {
                foreach (Dropplet d in drops)
                {
                    d.Draw(sb, screenTransform);
                }
            }
            if (finalPlat)
            {
                // The portal's X is position.X + tex.Width/2 - portal.Width/2, which centres it
                // using integer division. Its bottom sits 20 units above the platform. For
                // example, a 200-wide platform and a 60-by-80 portal put the portal at X + 70, Y -
                // 100.
                sb.Draw(portal, position - screenTransform - new Vector2(-(tex.Width/2 - portal.Width/2), portal.Height + 20), Color.White);
            }
           
        }

        /// <summary>
        /// This must run before Draw, because Draw reads tex and, on the final platform, portal.
        /// </summary>
        public void LoadTexture()
        {
            LoadTexture(textName);
            if (finalPlat)
            {
                portal = Game.content.Load<Texture2D>("content\\portal");
            }
        }

        /// <summary>
        /// A short-lived splash drawn on a rained platform. All drops share one static array of
        /// frames.
        /// </summary>
        private class Dropplet : Drawable
        {
            /// <summary>
            /// The Random is static, so all drops draw their lifespans from one generator.
            /// </summary>
            private static Random r = new Random();
            protected static Texture2D[] textureArrayMain;

            protected float lifeSpan;

            public float LifeSpan
            {
                get
                {
                    return lifeSpan;
                }
            }

            public Dropplet()
            {
                // Next(1, 10) returns 1 to 9, so each drop lives 100 to 900 ms.
                lifeSpan = (r.Next(1, 10)) * 100;
                setupAnimations();
            }

            public void update(GameTime gameTime)
            {
                lifeSpan -= gameTime.ElapsedGameTime.Milliseconds;
                ScrollAnimation();
            }

            /// <summary>
            /// The first drop loads the six plop frames. Every later drop reuses the cached array
            /// instead of loading them again.
            /// </summary>
            private void setupAnimations()
            {
                if (textureArrayMain == null)
                {
                    string[] textureNames = { "content\\plop_1", "content\\plop_2", "content\\plop_3", "content\\plop_4", "content\\plop_5", "content\\plop_6", };
                    LoadTexture(textureNames);
                    textureArrayMain = textureArray;
                }
                else
                    textureArray = textureArrayMain;
            }

            public override void Draw(SpriteBatch sb, Vector2 screenTransform)
            {
                if (tex != null)
                {
                    // Subtracting tex.Height places the frame's bottom edge at position.Y, so the
                    // splash rests on the platform's top.
                    sb.Draw(tex, new Vector2(position.X - screenTransform.X, position.Y - tex.Height - screenTransform.Y), Color.White);
                }
            }
        }
    }
    
}
