/*
 * A menu cursor sprite whose texture name and frame size come from public fields. Each Update
 * reads the keyboard and the first gamepad and picks an up, down or thumbstick branch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace PieCollect
{
    class MenuCursor : Sprite2D
    {
        Vector2 mStartingPosition = Vector2.Zero;
        public string contentName;
        public int horizSize;
        public int vertSize;

        public void LoadContent(ContentManager theContentManager)
        {
            //sprite 
            Position = new Vector2(0,0);
            // contentName, horizSize and vertSize must be set before this call; the source
            // rectangle takes the top-left frame of that size.
            base.LoadContent(theContentManager, contentName);
            Source = new Rectangle(0, 0, horizSize, vertSize);
        }

        public void Update(GameTime theGameTime)
        {
            
            KeyboardState keyboardState = Keyboard.GetState();

            controls(keyboardState);
        }

        public void controls(KeyboardState keyboardState)
        {
            if (keyboardState.IsKeyDown(Keys.Up) ||
                GamePad.GetState(PlayerIndex.One).DPad.Up == ButtonState.Pressed)
            {
              


            }
            else if (keyboardState.IsKeyDown(Keys.Down) ||
           GamePad.GetState(PlayerIndex.One).DPad.Down == ButtonState.Pressed)
            {

            }
            else
            {
                // The thumbstick is read only when neither Up nor Down is held on the keyboard or
                // D-pad; Up is checked before Down.
                if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y > 0)
                {


                }
                else if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y < 0)
                {

                }
                else
                {
                    
                }
            }
  
        }

    }
}
