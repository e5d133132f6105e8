/*
 * Loads the "titlesafe" texture as a 64×64 frame with its origin at the centre, so Position marks
 * where the centre is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PieCollect
{
    class TitleSafe : Sprite2D
    {
        public void LoadContent(ContentManager theContentManager)
        {
            base.LoadContent(theContentManager, "titlesafe");
            Source = new Rectangle(0, 0, 64, 64);
            Origin = new Vector2(32, 32);
        }

    }
}
