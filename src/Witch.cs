/*
 * The witch is the player character, moved one step per frame by Update and drawn by Draw. Walk
 * and Jump change velocity from outside, and the next Update applies it. That Update adds gravity,
 * moves her, and checks for hits with power-ups, the Inquisition, enemies and platforms. It then
 * slows her sideways, caps her fall, and takes rain from rainStore while the left mouse button is
 * held. The nested Cloud follows the mouse and marks the platforms under it as rained, and
 * RainGuage shows how full rainStore is at the cursor.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace LeapOfFaith
{
    class Witch : Drawable
    {

        /// <summary>
        /// Upper limit of rainStore, used by AddRain and as the divisor for the gauge's fill
        /// fraction.
        /// </summary>
        static float _maxRain = 100;
        static float _maxWalk = 5;
        /// <summary>
        /// Caps downward speed each Update and is also the landing tolerance in DetectCollisions.
        /// </summary>
        static float _maxFall = 15;

        Vector2 velocity;
        /// <summary>
        /// Added once per Update while not standing, so a jump at -12 stops rising after 24
        /// updates.
        /// </summary>
        static Vector2 _gravity = new Vector2(0,.5f);
        private bool standing;

        private bool direction; //right = true left = false

        private BoundingBox witchBox;
        private Vector2 savePoint;
        Texture2D casting;
        Texture2D jumping;
        Texture2D idle;
        /// <summary>
        /// Counts Draw calls in a row without standing; the jump sprite needs more than 3, so a
        /// single-frame loss of footing while resting on a platform does not flicker.
        /// </summary>
        int airborneFrames = 0;


        float rainStore;
        float wideRainTimer;

        Cloud cloud;
        RainGuage guage;

        MouseState mouse;


        public float RainStore
        {
            get { return rainStore; }
            set { rainStore = value; }
        }

        public Witch(Vector2 spawn)
        {
            standing = false;

            position = spawn;
            savePoint = spawn;

            velocity = Vector2.Zero;
            direction = true;
            
            // Starts with a full store (100, equal to _maxRain).
            rainStore = 100;
            wideRainTimer = 0;

            cloud = new Cloud();
            guage = new RainGuage();
            airborneFrames++;
            // The six rain frames are cycled by ScrollAnimation inside Cloud.update.
            string[] imageNames = { "content\\rain1", "content\\rain2", "content\\rain3", "content\\rain4", "content\\rain5", "content\\rain6" };
            cloud.LoadTexture(imageNames);
            cloud.LoadAltTexture("content\\cloud_rain","content\\cloud_invis","content\\cloud_happy");

            casting = Game.content.Load<Texture2D>("content\\witch_cast");
            jumping = Game.content.Load<Texture2D>("content\\witch_jump");
            idle = Game.content.Load<Texture2D>("content\\witch_idle");

            string[] imageNames2 = { "content\\witch_walk_1", "content\\witch_walk_2"};
            // The walk frames are advanced by ScrollAnimation in Update, and the current frame's
            // size also sets the witch's hit box.
            LoadTexture(imageNames2);
            guage.LoadTexture();
        }

        /// <summary>
        /// Picks one sprite by priority: casting while the left button is held, jumping after more
        /// than 3 airborne frames, the walk frame while velocity is nonzero, otherwise idle; facing
        /// left draws the same texture flipped into a rectangle of its own size.
        /// </summary>
        public override void Draw( SpriteBatch sb, Vector2 screenTransform)
        {
            if (standing == false) { airborneFrames++; }
            else { airborneFrames = 0; }
            mouse = Mouse.GetState();
            if (mouse.LeftButton == ButtonState.Pressed)
            {
                if (direction) { sb.Draw(casting, position - screenTransform, Color.White); }
                if (!direction) { sb.Draw(casting, new Rectangle((int)(position.X - screenTransform.X), (int)(position.Y - screenTransform.Y), casting.Width, casting.Height), null, Color.White, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0); }
            }
            else if (standing == false && airborneFrames > 3)
            {
                if (direction) { sb.Draw(jumping, position - screenTransform, Color.White); }
                if (!direction) { sb.Draw(jumping, new Rectangle((int)(position.X - screenTransform.X), (int)(position.Y - screenTransform.Y), jumping.Width, jumping.Height), null, Color.White, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0); }
            }
            else if (velocity.LengthSquared() > 0)
            {
                if (direction) { sb.Draw(tex, position - screenTransform, Color.White);}
                if (!direction) { sb.Draw(tex, new Rectangle((int)(position.X - screenTransform.X), (int)(position.Y - screenTransform.Y), tex.Width, tex.Height), null, Color.White, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0); }
            }
            else{
                if (direction) { sb.Draw(idle, position - screenTransform, Color.White); }
                if (!direction) { sb.Draw(idle, new Rectangle((int)(position.X - screenTransform.X), (int)(position.Y - screenTransform.Y), idle.Width, idle.Height), null, Color.White, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0); }
            }
            // The cloud shows its empty texture whenever fewer than 10 units of rain are left.
            cloud.Draw(sb, screenTransform, (rainStore < 10));
            // Passes the fill fraction, so 50 of 100 draws the level at half size.
            guage.Draw(sb, screenTransform, rainStore / _maxRain);
        }

        /// <summary>
        /// Facing is taken from the velocity left by the last Walk before that velocity is spent,
        /// and collisions run after the move so they can snap or reset the new position.
        /// </summary>
        public void Update(LevelBlueprint activeLevel, GameTime gameTime)
        {
            if (velocity.X > 0) { direction = true; }
            if (velocity.X < 0) { direction = false; }
            if (!standing) { velocity += _gravity; }
            position += velocity;
            DetectCollisions(activeLevel);
            ScrollAnimation();

            if (velocity.X != 0)
                velocity.X -= velocity.X / Math.Abs(velocity.X); //slowly slows you to 0
            // Only falling is capped; upward speed from Jump is left alone.
            velocity.Y = Math.Min(velocity.Y, _maxFall);

            if (cloud.WideRain)
            {
                // The timer holds milliseconds, and wide rain ends once it drops below zero.
                wideRainTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (wideRainTimer < 0)
                    cloud.WideRain = false;
            }

            mouse = Mouse.GetState();
            if (mouse.LeftButton == ButtonState.Pressed)
            {
                // While rain continues it drains 0.2 per frame, or 0.5 in hard mode, until the
                // store is empty; during wide rain this branch is skipped, and a click falls
                // through to stop normal rain.
                if (cloud.Raining && !cloud.WideRain)
                {
                    if (rainStore > 0)
                    {
                        if (Game.hardMode == 0)
                        {
                            rainStore -= .2f;
                        }
                        if (Game.hardMode == 1)
                        {
                            rainStore -= .5f;
                        }
                            cloud.Raining = true; 
                    }
                    else { cloud.Raining = false; }
                }
                else if (rainStore > 5 && !cloud.WideRain)
                {
                    if (Game.hardMode == 0)
                    {
                        rainStore -= 5;
                    }
                    else if (Game.hardMode == 1)
                    {
                        rainStore -= 10;
                    }
                    cloud.Raining = true;
                    SoundManager.PlaySoundEffect(3);
                }
                else { cloud.Raining = false; }

            }
            else { cloud.Raining = false; }

            // Falling past the bottom of the view counts as death: with screenPosition.Y at 0,
            // position.Y 683 is past 682.
            if (position.Y - Game.screenPosition.Y > (int)CONSTANTS.ScreenHeight)
            {
                killWitch();
            }
            // Runs after Raining is set, so the cloud acts on this frame's mouse state.
            cloud.update(activeLevel);
        }

        /// <summary>
        /// Sends her back to the save point and recentres the camera. Her velocity is kept.
        /// </summary>
        public void killWitch()
        {
            SoundManager.PlaySoundEffect(1);
            position = this.savePoint;
            Game.focusCammera(position);
        }

        /// <summary>
        /// The total is clamped: 80 plus 30 is stored as 100.
        /// </summary>
        public void AddRain(float add) 
        {
            SoundManager.PlaySoundEffect(2);
            rainStore += add;
            rainStore = Math.Min(rainStore, _maxRain);
        }

        /// <summary>
        /// The box uses the current walk frame's size with z fixed at 0, so Intersects acts as a 2D
        /// overlap test.
        /// </summary>
        private void RecalcBox()
        {
            Vector3[] boxPoints = new Vector3[2];
            boxPoints[0] = new Vector3(position.X, position.Y,0);
            boxPoints[1] = new Vector3(position.X + tex.Width,position.Y + tex.Height, 0);

            witchBox = BoundingBox.CreateFromPoints(boxPoints);
        }

        /// <summary>
        /// Duration is given in seconds and stored in milliseconds: 3 becomes 3000.
        /// </summary>
        public void wideRain(float duration)
        {
            cloud.WideRain = true;
            SoundManager.PlaySoundEffect(3);
            wideRainTimer = duration * 1000;
        }

        /// <summary>
        /// Checks power-ups, then the Inquisition, then enemies, then platforms. A death resets
        /// position before platforms are checked, so landing is tested at the save point.
        /// </summary>
        private void DetectCollisions(LevelBlueprint activeLevel)
        {
            bool collided = false;
            RecalcBox();
            foreach (PowerUp powerUp in activeLevel.PowerUps)
            {
                // Used power-ups are skipped, so each one applies its effect only once.
                if (powerUp.IsUsed == false)
                {
                    Vector3[] boxPoints = new Vector3[2];
                    boxPoints[0] = new Vector3(powerUp.Position.X, powerUp.Position.Y, 0);
                    boxPoints[1] = new Vector3(powerUp.Position.X + powerUp.Texture.Width, powerUp.Position.Y + powerUp.Texture.Height, 0);


                    BoundingBox box = BoundingBox.CreateFromPoints(boxPoints);

                    if (witchBox.Intersects(box))
                    {
                        powerUp.IsUsed = true;
                        powerUp.Effect(this);
                    }
                }
            }

            if (activeLevel.Inquisition != null)
            {
                Inquisition inq = activeLevel.Inquisition;
                Vector3[] boxPoints = new Vector3[2];
                boxPoints[0] = new Vector3(inq.Position.X, inq.Position.Y, 0);
                boxPoints[1] = new Vector3(inq.Position.X + inq.Texture.Width, inq.Position.Y + inq.Texture.Height, 0);


                BoundingBox box = BoundingBox.CreateFromPoints(boxPoints);

                // She is moved to the save point first. If the Inquisition still overlaps her
                // there, the game ends instead of a normal death.
                if (witchBox.Intersects(box))
                {
                    position = savePoint;
                    RecalcBox();
                    if (witchBox.Intersects(box))
                        Game.EndGame();
                    else
                        killWitch();
                }
            }

            foreach (Enemy enemy in activeLevel.Enemies)
            {
                Vector3[] boxPoints = new Vector3[2];
                boxPoints[0] = new Vector3(enemy.Position.X, enemy.Position.Y, 0);
                boxPoints[1] = new Vector3(enemy.Position.X + enemy.Texture.Width, enemy.Position.Y + enemy.Texture.Height, 0);


                BoundingBox box = BoundingBox.CreateFromPoints(boxPoints);

                if (witchBox.Intersects(box))
                {
                    killWitch();
                    // The box follows her back to the save point, so the landing below doesn't use
                    // the spot where she died.
                    RecalcBox();
                }

            }   

            foreach (Platform plat in activeLevel.Platforms)
            {
                Vector3[] boxPoints = new Vector3[2];
                boxPoints[0] = new Vector3(plat.Position.X, plat.Position.Y, 0);
                boxPoints[1] = new Vector3(plat.Position.X + plat.Texture.Width, plat.Position.Y + plat.Texture.Height, 0);


                BoundingBox box = BoundingBox.CreateFromPoints( boxPoints );

                
                if (witchBox.Intersects(box))
                {
                    collided = true;
                    plat.Touching = true;

                    // Only the Y part is used. After cancelling terms, the test below means she
                    // lands when her bottom edge is less than half her width plus 15 pixels below
                    // the platform top.
                    Vector2 boxDistance = new Vector2((position.X + tex.Width/2) - (plat.Position.X + plat.Texture.Width/2) - (tex.Height),
                                            (position.Y + tex.Height/2) - (plat.Position.Y + plat.Texture.Height/2) - (tex.Width/2));
                    // For a 32-wide, 64-tall witch, 50 pixels into the platform lands her (50 <
                    // 31), but 40 does not.
                    if (boxDistance.Y < -plat.Texture.Height / 2 - tex.Height / 2 + _maxFall)
                    {
                        
                        // Leaves a half-pixel gap, so the next frame finds no overlap and clears
                        // standing. Gravity then pulls her 0.5 down onto the platform again, which
                        // is why standing alternates while she rests.
                        position.Y = plat.Position.Y - tex.Height - .5f;
                        standing = true;
                        velocity.Y = 0;
                        // Advances the game on every landing on the final platform.
                        if (plat.FinalPlat)
                        {
                            Game.advanceGame();
                        }
                        // The save point is the platform's centre X (cut to an integer), at a
                        // height that puts her feet on its top. The sound plays only when this
                        // moves the save point, so landing again on the same checkpoint is silent.
                        if (plat.CheckPoint)
                        {
                            Vector2 newSavePoint = new Vector2((int)(plat.Position.X + plat.Texture.Width / 2), plat.Position.Y - tex.Height);
                            if (this.savePoint.X != newSavePoint.X || this.savePoint.Y != newSavePoint.Y)
                            {
                                SoundManager.PlaySoundEffect(0);
                            }
                            this.savePoint = newSavePoint;
                        }
                    }
                }
                else
                {
                    plat.Touching = false;
                }
            }

            // Any overlap counts, even one too deep to land on, so a side hit leaves standing as
            // it was instead of clearing it.
            if (!collided)
            {
                standing = false;
            }
        }

        /// <summary>
        /// Adds the input to horizontal speed and clamps it to plus or minus 5.
        /// </summary>
        public void Walk(float dir)
        {
            velocity.X += dir;
            velocity.X = Math.Min(velocity.X, _maxWalk);
            velocity.X = Math.Max(velocity.X, -_maxWalk);

        }

        /// <summary>
        /// Only works on a frame where standing is set, and reports whether the jump happened.
        /// </summary>
        public bool Jump()
        {
            if (standing)
            {
                velocity.Y = -12f;
                standing = false;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Draws in screen coordinates, not world ones, at a fixed height of 30 pixels.
        /// </summary>
        private class Cloud : Drawable
        {
            bool raining;
            Texture2D rainTex;
            Texture2D emptyTex;
            Texture2D normalTex;
            bool wideRain;

            MouseState mouse;

            public bool WideRain
            {
                get { return wideRain; }
                set { wideRain = value; }
            }

            public bool Raining
            {
                get { return raining; }
                set { raining = value; }
            }

            public Cloud()
            {
                position.Y = 30;
            }

            public void LoadAltTexture(string rain, string invis, string norm)
            {
                rainTex = Game.content.Load<Texture2D>(rain);
                emptyTex = Game.content.Load<Texture2D>(invis);
                normalTex = Game.content.Load<Texture2D>(norm);
            }

            /// <summary>
            /// Has three modes. Wide rain marks every platform under the screen's width. When not
            /// raining, the cloud follows the mouse and every platform is unrained. When raining,
            /// it follows the mouse and marks only the platforms under its own width.
            /// </summary>
            public void update(LevelBlueprint activeLevel)
            {

                mouse = Mouse.GetState();

                if (wideRain)
                {
                    Vector2 screenPosition = Game.screenPosition;
                    foreach (Platform plat in activeLevel.Platforms)
                    {
                        // Tests whether the platform overlaps the screen's world X span,
                        // screenPosition.X to screenPosition.X plus 1024.
                        if (screenPosition.X < plat.Position.X + plat.Texture.Width && screenPosition.X + (int)CONSTANTS.ScreenWidth > plat.Position.X)
                        {
                            plat.Rained = true;
                            // The visible range is the overlap: a platform from 900 to 1100 with
                            // the screen at 1000 shows 1000 to 1100.
                            int rainLeft = (int)Math.Max(plat.Position.X, screenPosition.X);
                            int rainRight = (int)Math.Min(plat.Position.X + plat.Texture.Width, screenPosition.X + (int)CONSTANTS.ScreenWidth);
                            plat.setVisibleRange(rainLeft, rainRight);
                        }
                        else
                        {
                            plat.Rained = false;
                        }
                    }
                }
                else if (raining == false)
                {
                    // Steps 15 pixels toward centring on the mouse X, with a 15-pixel dead zone.
                    // For a 100-wide cloud with the mouse at 300, it moves right while position.X
                    // is below 235.
                    if (mouse.X - 15 - normalTex.Width / 2 > position.X)
                    {
                        position.X += 15;
                    }
                    else if (mouse.X + 15 - normalTex.Width / 2 < position.X)
                    {
                        position.X -= 15;
                    }
                    foreach (Platform plat in activeLevel.Platforms)
                    {
                        plat.Rained = false;
                    }

                }
                else
                {
                    // Taken before this frame's 15-pixel step, so the rained span trails the drawn
                    // cloud by one step.
                    Vector2 worldPos = position + Game.screenPosition;
                    if (mouse.X - 15 - normalTex.Width / 2 > position.X)
                    {
                        position.X += 15;
                    }
                    else if (mouse.X + 15 - normalTex.Width / 2 < position.X)
                    {
                        position.X -= 15;
                    }

                    foreach (Platform plat in activeLevel.Platforms)
                    {
                        // Uses normalTex's width as the cloud's width, and the rained range is cut
                        // to the overlap the same way as for wide rain.
                        if (worldPos.X < plat.Position.X + plat.Texture.Width && worldPos.X + normalTex.Width > plat.Position.X)
                        {
                            plat.Rained = true;
                            int rainLeft = (int)Math.Max(plat.Position.X, worldPos.X);
                            int rainRight = (int)Math.Min(plat.Position.X + plat.Texture.Width, worldPos.X + normalTex.Width);
                            plat.setVisibleRange(rainLeft, rainRight);
                        }
                        else
                        {
                            plat.Rained = false;
                        }
                    }

                }

                ScrollAnimation();
            }

            /// <summary>
            /// The clear flag overrides normal rain, so a nearly empty store shows the empty cloud
            /// even while raining. Wide rain is drawn regardless.
            /// </summary>
            public void Draw(SpriteBatch sb, Vector2 screenTransform, bool clear)
            {
                if (wideRain)
                {
                    Vector2 wideRainScreenTransform = new Vector2(position.X, position.Y);
                    for (int i = -40; i < (int)CONSTANTS.ScreenWidth; i++)
                    {
                        wideRainScreenTransform.X = i;
                        sb.Draw(tex, wideRainScreenTransform, Color.White);
                        sb.Draw(rainTex, wideRainScreenTransform, Color.White);
                        // Together with the loop's own increment, tiles advance by the rain
                        // texture's width minus 29. For a 200-wide texture they start at -40, 131,
                        // 302 and so on, overlapping by 29 pixels.
                        i += rainTex.Width - 30;
                    }
                }
                else if (clear)
                    sb.Draw(emptyTex, position, Color.White);
                else if (raining)
                {
                    sb.Draw(tex, position, Color.White);
                    sb.Draw(rainTex, position, Color.White);
                }
                else
                    sb.Draw(normalTex, position, Color.White);
            }
        }

        /// <summary>
        /// Draws the gauge centred on the mouse cursor. The level layer is scaled by the fill
        /// fraction about the same centre and tinted blue.
        /// </summary>
        private class RainGuage : Drawable
        {
            Texture2D level;
            public RainGuage()
            {
            }

            public void LoadTexture()
            {
                Texture = Game.content.Load<Texture2D>("content\\rainguage");
                level = Game.content.Load<Texture2D>("content\\rainlayer");
            }

            public void Draw(SpriteBatch sb, Vector2 screenTransform, float rainlevel)
            {
                MouseState mouse = Mouse.GetState();
                sb.Draw(tex, new Vector2(mouse.X - tex.Width / 2, mouse.Y - tex.Height / 2), Color.White);
                // A fraction of 0.5 on a 64 by 64 layer draws a 32 by 32 rectangle offset 16
                // pixels up and left of the cursor.
                sb.Draw(level, new Rectangle(mouse.X - (int)(level.Width * rainlevel / 2), mouse.Y - (int)(level.Height * rainlevel / 2), (int)(level.Width * rainlevel), (int)(level.Height * rainlevel)), null, Color.Blue);
                
            }
        }
    }
}
