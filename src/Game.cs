/*
 * Runs the game loop as a small state machine over Menu, LoadLevel, PlayLevel and UnloadLevel.
 * Each Update first reads the keyboard in dectectKeys, which can switch the mode, then acts on the
 * mode: it builds a level through LevelBlueprint.LoadLevel, steps to the next index, or updates
 * the witch and level and scrolls the camera. The static screenPosition is the camera offset that
 * the draw calls subtract from world positions. The static content, hardMode, EndGame, advanceGame
 * and focusCammera let levels and other classes reach this shared state. Draw renders either the
 * level layers or the three-item menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace LeapOfFaith
{
    public class Game : Microsoft.Xna.Framework.Game
    {
        //members
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        LevelBlueprint activeLevel;
        /// <summary>
        /// Zero-based index passed to LevelBlueprint.LoadLevel; values 0 to 4 load a level, and
        /// anything higher sends the game back to the menu.
        /// </summary>
        static int currentLevel;
        Witch witch;
        /// <summary>
        /// 0 for normal and 1 for hard; the menu sets it before the LoadLevel branch runs, and
        /// level constructors read it to choose the Inquisition setting.
        /// </summary>
        public static int hardMode;
        /// <summary>
        /// Shared loader created in the constructor; Drawable, the levels and SoundManager load
        /// assets through it, so it exists before LoadContent runs.
        /// </summary>
        public static ContentManager content;
        /// <summary>
        /// Camera offset subtracted from world positions when drawing; each level starts it at
        /// (512, -341), and the scrolling code keeps X at 512 or more and Y at -341 or less.
        /// </summary>
        public static Vector2 screenPosition;
        KeyboardState keyboard;

        static GameMode gameMode;

        Texture2D title;

        /// <summary>
        /// Menu-only edge flags, refreshed at the end of each menu frame in dectectKeys and left
        /// untouched during play.
        /// </summary>
        bool oldDown;
        bool oldUp;

        //enums
        enum Direction
        {
            Horizontal,
            Vertical
        }

        enum GameMode
        {
            Menu,
            LoadLevel,
            PlayLevel,
            UnloadLevel
        }

        Background background;
        Texture2D menuTexture;
        static Direction direction;
        SpriteFont spriteFont;
        /// <summary>
        /// Selected menu entry: 0 Start Game, 1 Hard Mode, 2 Exit.
        /// </summary>
        int menuItem;
        bool jumpHeld;

        public Game()
        {
            graphics = new GraphicsDeviceManager(this);
            content = new ContentManager(Services);
        }

        protected override void Initialize()
        {
            
            graphics.PreferredBackBufferHeight = (int)CONSTANTS.ScreenHeight;
            graphics.PreferredBackBufferWidth = (int)CONSTANTS.ScreenWidth;
            graphics.ApplyChanges();

            currentLevel = 0;
            menuItem = 0;
            hardMode = 0;
            gameMode = GameMode.Menu;
            

            oldDown = false;
            oldUp = false;

            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Fills the SoundManager arrays before any level can be built, since level
            // constructors call PlayMusic and the arrays are empty until these run.
            SoundManager.LoadSoundEffects();
            SoundManager.LoadMusic();

            spriteBatch = new SpriteBatch(GraphicsDevice);
            title = content.Load<Texture2D>("content\\title");
            menuTexture = content.Load<Texture2D>("content\\plat_land_vis_large");
            spriteFont = content.Load<SpriteFont>("content\\Fonts\\MenuFont");
        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {
            //Checks and uses keys given to game
            dectectKeys();

            // dectectKeys has already run, so a mode it just set (Enter on the menu, Escape in
            // play) is handled in this same update.
            if (gameMode == GameMode.LoadLevel)
            {
                //loads a level via index in LoadLevel
                //level num depends on currentLevel the higher currentLevel the higher -> LVL
                //Ex (0 = LVL 1, 1 = LVL 2, 2 = LVL 3)
                if (currentLevel <= 4)
                {
                    // The guard above keeps the index in 0 to 4, the only range for which
                    // LoadLevel returns a level. The level constructor reads hardMode, which is
                    // why the menu sets it first.
                    activeLevel = LevelBlueprint.LoadLevel(currentLevel);
                    background = activeLevel.Background;

                    //matches camera to deal with speceific direction
                    if(activeLevel.Direction.X == 1)
                    {
                        // Reached only when Direction.X is exactly 1, as with Level4's (1, 0);
                        // Level5's (0, 1) takes the vertical branch.
                        direction = Direction.Horizontal;
                    }
                    else
                    {
                        direction = Direction.Vertical;
                    }

                    witch = new Witch(activeLevel.Spawn);
                    gameMode = GameMode.PlayLevel;
                    // Puts the camera for each new level at the same bounds that the scrolling
                    // code clamps to.
                    screenPosition = new Vector2(512, -1 * 341);
                }
                else
                {
                    // Past the last level the game returns to the menu, whose branch then resets
                    // the index to 0. Example: Escape sets the index to 5, UnloadLevel raises it
                    // to 6, and 6 fails the check above.
                    gameMode = GameMode.Menu;
                }
            }
            else if (gameMode == GameMode.Menu)
            {
                //resets game to only level1
                //done via currentLevel = 0
                currentLevel = 0;
            }
            else if(gameMode == GameMode.UnloadLevel)
            {
                //moves game to next level, due to endGame call from witch collision
                SoundManager.StopSound();

                // Steps to the next level; the LoadLevel branch picks it up on the following
                // update, because this else-if chain handles one mode per frame.
                currentLevel = currentLevel + 1;
                gameMode = GameMode.LoadLevel;
            }
            else if (gameMode == GameMode.PlayLevel)
            {
                //updates all possible updatable inner parts of the level
                //also matches camera with witchs movement
                witch.Update(activeLevel, gameTime);
                // The witch moves before the level updates, and the camera code below follows her
                // new position.
                activeLevel.Update(gameTime);

                //updates the camera
                //matches witch up to any part off screen, and makes sure not overscrolling
                Vector2 witchOnScreen = witch.Position - screenPosition;

                if(direction == Direction.Horizontal)
                {
                    // While the witch sits between 341 and 682 on screen the camera stays still;
                    // outside that band it moves 5 pixels per update. Example: witch at X 1300
                    // with screenPosition.X 512 is at 788 on screen, so screenPosition.X becomes
                    // 517.
                    if (witchOnScreen.X > 682)
                    {
                        screenPosition.X += 5;
                    }
                    else if (witchOnScreen.X < 341)
                    {
                        screenPosition.X -= 5;
                        // Only the leftward scroll is clamped, so the view stops at 512 on the
                        // left; rightward scrolling has no limit.
                        if (screenPosition.X < 512)
                        {
                            screenPosition.X = 512;
                        }
                    }
                }
                else
                {
                    // The vertical band is 227 to 454 on screen; scrolling up lowers Y with no
                    // limit, while scrolling down is clamped at -341, the starting height.
                    if (witchOnScreen.Y < 227)
                    {
                        screenPosition.Y -= 5;
                    }
                    else if (witchOnScreen.Y > (227 + 227))
                    {
                        screenPosition.Y += 5;
                        if (screenPosition.Y > -1 * 341)
                        {
                            screenPosition.Y = -1 * 341;
                        }
                    }
                }
            }
            

            base.Update(gameTime);
        }

        /// <summary>
        /// Stops all sounds and returns to the menu with the level index reset, so the next start
        /// begins at the first level instead of advancing.
        /// </summary>
        public static void EndGame()
        {
            //used if witch dies, should not count and move towards next level
            // resets back to menu called via Inquisition collision
            SoundManager.StopSound();
            currentLevel = 0;
            gameMode = GameMode.Menu;
        }

        private void dectectKeys()
        {
            //called during update
            //detects the inputs from the user
            //uses witch in game and menu movement

            keyboard = Keyboard.GetState();

            // Right and left are tested separately, so holding both calls Walk with 2 and then -2
            // in the same frame.
            if (gameMode == GameMode.PlayLevel)
            {
                if (keyboard.IsKeyDown(Keys.Right) || keyboard.IsKeyDown(Keys.D))
                {
                    witch.Walk(2f);
                }

                if (keyboard.IsKeyDown(Keys.Left) || keyboard.IsKeyDown(Keys.A))
                {
                    witch.Walk(-2f);
                }

                if (keyboard.IsKeyDown(Keys.Up) || keyboard.IsKeyDown(Keys.W))
                {
                    // jumpHeld is set only when Jump succeeds, so holding the key gives one jump
                    // until both Up and W are released.
                    if (!jumpHeld && witch.Jump())
                    {
                        jumpHeld = true;
                    }
                }

                if (keyboard.IsKeyUp(Keys.Up) && keyboard.IsKeyUp(Keys.W))
                {
                    jumpHeld = false;
                }

                if (keyboard.IsKeyDown(Keys.Escape))
                {
                    // An index of 5 becomes 6 in UnloadLevel, which the LoadLevel branch rejects,
                    // sending the game back to the menu.
                    gameMode = GameMode.UnloadLevel;
                    currentLevel = 5;
                }
            }

            if (gameMode == GameMode.Menu)
            {
                if (keyboard.IsKeyDown(Keys.Up) || keyboard.IsKeyDown(Keys.W))
                {
                    // oldUp holds only if Up and W were both released on the previous menu frame,
                    // so a held key moves the selection once.
                    if(oldUp)
                    {
                        // Adding 2 modulo 3 steps back one entry with wrap-around, so 0 goes to 2;
                        // the Down branch adds 1, so 2 goes to 0.
                        menuItem = (menuItem + 2) % 3;
                    }
                }

                if (keyboard.IsKeyDown(Keys.Down) || keyboard.IsKeyDown(Keys.S))
                {
                    if(oldDown)
                    {
                        menuItem = (menuItem + 1) % 3;
                    }
                }

                if (keyboard.IsKeyDown(Keys.Enter))
                {
                    // Start Game and Hard Mode differ only in the hardMode value they store.
                    if (menuItem == 0)
                    {
                        gameMode = GameMode.LoadLevel;
                        hardMode = 0;
                    }

                    if (menuItem == 1)
                    {
                        gameMode = GameMode.LoadLevel;
                        hardMode = 1;
                    }

					if (menuItem == 2) {
						Exit ();
					}
                }

                // Recorded after the checks, so they describe this frame for the next menu frame's
                // tests.
                oldUp = (keyboard.IsKeyUp(Keys.Up) && keyboard.IsKeyUp(Keys.W));
                oldDown = (keyboard.IsKeyUp(Keys.Down) && keyboard.IsKeyUp(Keys.S));
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            // Draw order sets the layering, since later calls appear on top: the witch over the
            // level, the level over the extras, the extras over the background.
            if (gameMode == GameMode.PlayLevel)
            {
                //layers background
                spriteBatch.Begin();
                background.draw(spriteBatch, screenPosition);
                activeLevel.DrawExtra(spriteBatch, screenPosition);
                activeLevel.Draw(spriteBatch, screenPosition);
                witch.Draw(spriteBatch, screenPosition);
                spriteBatch.End();
            }

            if (gameMode == GameMode.Menu)
            {
                spriteBatch.Begin();

                spriteBatch.Draw(title, Vector2.Zero, Color.White);

                // Each menu entry is a bar centred horizontally, starting at y 541 and spaced 50
                // pixels apart; the selected entry is tinted red.
                spriteBatch.Draw(
                   menuTexture,
                   new Vector2(((int)CONSTANTS.ScreenWidth / 2) - (menuTexture.Width / 2), 341 + 200), //virticle resposition
                   (menuItem == 0 ? Color.Red : Color.White)
                   );

                string stringPrint = "Start Game";
                Vector2 pos = new Vector2(512, 341 + menuTexture.Height / 2 + 200);
                // Using half the measured text size as the origin centres the label on pos, which
                // sits at the vertical middle of the first bar.
                Vector2 origin = spriteFont.MeasureString(stringPrint) / 2;
                spriteBatch.DrawString(spriteFont, stringPrint, pos, Color.Black, 0, origin, 1, SpriteEffects.None, 1);

                spriteBatch.Draw(
                   menuTexture,
                   new Vector2(((int)CONSTANTS.ScreenWidth / 2) - (menuTexture.Width / 2), 341 + 200 + 50),
                   (menuItem == 1 ? Color.Red : Color.White)
                   );

                // Moves the label down by the same 50-pixel step as the bars.
                pos.Y += 50;
                stringPrint = "Hard Mode";
                origin = spriteFont.MeasureString(stringPrint) / 2;
                spriteBatch.DrawString(spriteFont, stringPrint, pos, Color.Black, 0, origin, 1, SpriteEffects.None, 1);

                spriteBatch.Draw(
                   menuTexture,
                   new Vector2(((int)CONSTANTS.ScreenWidth / 2) - (menuTexture.Width / 2), 341 + 200 + 100),
                   (menuItem == 2 ? Color.Red : Color.White)
                   );

                pos.Y += 50;
                stringPrint = "Exit";
                origin = spriteFont.MeasureString(stringPrint) / 2;
                spriteBatch.DrawString(spriteFont, stringPrint, pos, Color.Black, 0, origin, 1, SpriteEffects.None, 1);

                spriteBatch.End();

            }
            base.Draw(gameTime);
        }

        /// <summary>
        /// Only changes the mode; the next Update handles UnloadLevel, which stops sound and moves
        /// to the next index.
        /// </summary>
        public static void advanceGame()
        {
            //called after witch reaches goal in level
            //this will call the game to unload the level completely, then move towards another

            gameMode = GameMode.UnloadLevel;
        }

        /// <summary>
        /// Places the camera directly at the given position along the level's scroll axis, with the
        /// same limits as the scrolling code. Example: in a horizontal level X 300 gives 512, and
        /// in a vertical level Y 0 gives -341.
        /// </summary>
        public static void focusCammera(Vector2 position)
        {
            if(direction == Direction.Horizontal)
            {
                screenPosition.X = (position.X < 512)?512:position.X;
            }
            else
            {
                screenPosition.Y = (position.Y > (-1*341)) ? (-1 * 341) : position.Y;
            }
        }
    }
}
