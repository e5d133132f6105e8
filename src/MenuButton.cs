using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PieCollect
{
    class MenuButton : Sprite2D
    {
        private Vector2 mStartingPosition = Vector2.Zero;

        /// <summary>
        /// Asset loaded by LoadContent; it must be set before that call.
        /// </summary>
        public string contentName; // Name that will be in sprite after load. These sprites are kind of like seeds.
        public int horizSize; // Number of pixels in a sprite on the horizontal.
        public int vertSize; // Number of pixels in a sprite on the vertical.
        public int X; // X position of sprite in a Sprite-sheet to draw.
        public int Y; // Y position of sprite in a Sprite-sheet.

        public void LoadContent(ContentManager theContentManager) 
        {
            Position = new Vector2(0f, 0f); // Start them in the upper left.
            base.LoadContent(theContentManager, contentName);
            // Cuts one horizSize by vertSize cell at X,Y out of the sheet.
            Source = new Rectangle(X, Y, horizSize, vertSize); // Source is part of the sprite to actually draw.
        }
        public void Update(GameTime theGameTime)
        {
            // Re-reads X and Y each update so changing them switches the cell shown, such as a
            // highlighted state.
            Source = new Rectangle(X, Y, horizSize, vertSize);
        }
    }
}
