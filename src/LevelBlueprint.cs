/*
 * Base for the levels: it holds each level's scroll direction, spawn point, platform, enemy and
 * power-up lists, optional Inquisition and background. Getter-only properties expose them, and
 * they hand out the lists themselves, so callers can change their contents. The static LoadLevel
 * maps an index to a concrete level, whose constructor fills these fields. Update and Draw walk
 * the lists in the same fixed order and handle the Inquisition last, skipping it when null.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace LeapOfFaith
{
    abstract class LevelBlueprint
    {
        //sets the outline for the 5 different levels, though all levels are the same format
        // the call of a static class and the outline for the level is used to specify what
        // each level looks like in respect to elements
        protected Vector2 direction;
        public Vector2 Direction { get { return direction; } }

        protected Vector2 spawn;
        public Vector2 Spawn { get { return spawn; } }

        protected List<Platform> platforms;
        public List<Platform> Platforms { get { return platforms; } }

        protected List<Enemy> enemies;
        public List<Enemy> Enemies { get { return enemies; } }

        protected List<PowerUp> powerups;
        public List<PowerUp> PowerUps { get { return powerups; } }

        protected Inquisition inquisition;
        public Inquisition Inquisition { get { return inquisition; } }

        protected Background background;
        public Background Background { get { return background; } }

        public static int numLevels = 5;

        /// <summary>
        /// Maps 0 to 4 onto Level1 to Level5; any other index returns null, so callers must check
        /// the range first, as Game does.
        /// </summary>
        public static LevelBlueprint LoadLevel(int index)
        {
            LevelBlueprint level = null;
            if (index == 0)
            {
                level = new Level1();
            }
            if (index == 1)
            {
                level = new Level2();
            }
            if (index == 2)
            {
                level = new Level3();
            }
            if (index == 3)
            {
                level = new Level4();
            }
            if (index == 4)
            {
                level = new Level5();
            }
            return level;
        }

        /// <summary>
        /// Updates platforms first, then enemies, power-ups and finally the Inquisition, which
        /// Level5 leaves null in normal mode.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            foreach (Platform p in platforms)
            {
                p.Update(gameTime);
            }

            foreach (Enemy e in enemies)
            {
                e.Update();
            }

            foreach (PowerUp p in powerups)
            {
                p.Update();
            }
            if (inquisition != null)
            {
                inquisition.Update(gameTime);
            }
        }

        /// <summary>
        /// Empty by default; Game calls it after the background and before Draw, so overrides can
        /// add layers behind the platforms.
        /// </summary>
        public virtual void DrawExtra(SpriteBatch sb, Vector2 screenTransform)
        {
            //used in deriveds
            //called to layer special assets in levels
        }

        /// <summary>
        /// Later lists draw over earlier ones, so the Inquisition appears above the platforms,
        /// enemies and power-ups.
        /// </summary>
        public virtual void Draw(SpriteBatch sb, Vector2 screenTransform)
        {
            foreach (Platform p in platforms)
            {
                p.Draw(sb, screenTransform);
            }

            foreach (Enemy e in enemies)
            {
                e.Draw(sb, screenTransform);
            }

            foreach (PowerUp p in powerups)
            {
                p.Draw(sb, screenTransform);
            }

            if (inquisition != null)
            {
                inquisition.Draw(sb, screenTransform);
            }
        }
    }
}
