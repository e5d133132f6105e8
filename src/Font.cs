/*
 * Provides a LoadContent hook that loads nothing and keeps no state.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PieCollect
{
    class Font
    {
        public void LoadContent(ContentManager theContentManager)
        {
        }


    }
}
