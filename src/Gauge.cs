/*
 * Animates a gauge by stepping its source rectangle across a sprite sheet. While animation is 1, X
 * advances by horizSize every second update and wraps to 0 at 4000; any other value holds the
 * current frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PieCollect
{
    class Gauge : Sprite2D
    {
        private Vector2 mStartingPosition = Vector2.Zero;
        public float horizSize;
        public float vertSize;
        public int animation = 1;

        public int X;
        public int Y;

        int timer = 0;

        /// <summary>
        /// horizSize, vertSize, X and Y must be set before this call, because the first Source is
        /// built from them; the float sizes are truncated to int.
        /// </summary>
        public override void LoadContent(ContentManager theContentManager, string content)
        {
            Position = new Vector2(0, 0);

            base.LoadContent(theContentManager, content);

            Source = new Rectangle(X, Y, (int)horizSize, (int)vertSize);
        }


        public void Update(GameTime theGameTime)
        {
            // Update the animation
            timer += 1;

            // Source takes X before X advances below, so the drawn frame trails X by one step.
            // With horizSize 200, frames run from 0 to 3800 and X wraps when it reaches 4000.
            Source = new Rectangle(X, Y, (int)horizSize, (int)vertSize);

            if (animation == 1)
            {
                if (timer >= 2)
                {
                    X += (int)horizSize;
                    if (X >= 4000)
                    {
                        X = 0;
                    }
                    timer = 0;
                }
            }

            else if (animation != 1)
            {
                // Resetting the timer on every call keeps the frame still, and once animation
                // returns to 1 the first step waits a full two updates.
                timer = 0;
            }
        }
    }
}
