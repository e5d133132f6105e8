/*
 * A splash screen that ends after ten seconds or when Start or A is pressed on any of the four
 * gamepads. Update records the press and the elapsed time. nextState reports 1 once either
 * condition holds, otherwise 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PieCollect
{
    class Splash : Sprite2D
    {

        public GamePadState splashPadOne;
        public GamePadState splashPadTwo;
        public GamePadState splashPadThree;
        public GamePadState splashPadFour;
        int timePassed;
        public bool flagToExit;

        Vector2 mStartingPosition = Vector2.Zero;

        public void LoadContent(ContentManager theContentManager)
        {
            Position = new Vector2(0.0f, 0.0f);
            // Only sets an 800×600 source at the origin; no texture is loaded here.
            Source = new Rectangle(0, 0, 800, 600);

        }

        public void Update(GameTime theGameTime)
        {
            //check for button presses
            if ((GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed) || (GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed) ||
                (GamePad.GetState(PlayerIndex.Three).Buttons.Start == ButtonState.Pressed) || (GamePad.GetState(PlayerIndex.Four).Buttons.Start == ButtonState.Pressed) ||
                (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed) || (GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed) ||
                (GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed) || (GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed))
            {
                // Once set, flagToExit is never cleared here, and the four pad states captured at
                // this moment are kept in public fields for other code to read.
                flagToExit = true;
                splashPadOne = GamePad.GetState(PlayerIndex.One);
                splashPadTwo = GamePad.GetState(PlayerIndex.Two);
                splashPadThree = GamePad.GetState(PlayerIndex.Three);
                splashPadFour = GamePad.GetState(PlayerIndex.Four);
            }

            //add to time passed and check for next state
            timePassed += theGameTime.ElapsedGameTime.Milliseconds;
            // The returned value is discarded here, so callers must call nextState themselves to
            // act on it.
            nextState();
                        
        }

        public int nextState()
        {
            // timePassed counts milliseconds, so 10000 is ten seconds.
            if (timePassed >= 10000 || flagToExit)
                return 1;
            else
                return 0;
        }


    }
}
