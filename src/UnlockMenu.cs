/*
 * Builds the character unlock screen: a 700×600 background at (70, 50), a heading sprite, a
 * default entry and five character entries. Each of the five has an unlocked and a locked sprite
 * at the same position with nearly the same frame size, so either one fills the same slot. Nothing
 * here chooses between them. LoadContent must run before any sprite field is used, since it
 * creates them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace PieCollect
{
    class UnlockMenu : Sprite2D
    {
        public Sprite2D characters;
        public Sprite2D defaulter;
        public Sprite2D green;
        public Sprite2D greenlocked;
        public Sprite2D classic;
        public Sprite2D classiclocked;
        public Sprite2D silence;
        public Sprite2D silencelocked;
        public Sprite2D quiff;
        public Sprite2D quifflocked;
        public Sprite2D bigorb;
        public Sprite2D bigorblocked;

        public void LoadContent(ContentManager theContentManager)
        {
            Position = new Vector2(70, 50);
            base.LoadContent(theContentManager, "characters/background");
            Source = new Rectangle(0, 0, 700, 600);

            // The heading sits near the top-left at (50, 20) and shows a 157×23 frame.
            characters = new Sprite2D();
            characters.LoadContent(theContentManager, "characters/characters");
            characters.Source = new Rectangle(0, 0, 157, 23);
            characters.Position = new Vector2(50, 20);

            // The default entry has no locked variant. Its 104-pixel-tall frame spans y = 50 to
            // 154, before the first character row at 160.
            defaulter = new Sprite2D();
            defaulter.LoadContent(theContentManager, "characters/default");
            defaulter.Source = new Rectangle(0, 0, 411, 104);
            defaulter.Position = new Vector2(100, 50);

            green = new Sprite2D();
            green.LoadContent(theContentManager, "characters/green");
            green.Source = new Rectangle(0, 0, 609, 61);
            green.Position = new Vector2(100, 160);

            classic = new Sprite2D();
            classic.LoadContent(theContentManager, "characters/classic");
            classic.Source = new Rectangle(0, 0, 569, 61);
            classic.Position = new Vector2(100, 235);

            quiff = new Sprite2D();
            quiff.LoadContent(theContentManager, "characters/quiff");
            quiff.Source = new Rectangle(0, 0, 648, 67);
            quiff.Position = new Vector2(100, 310);

            // The bigorb fields load the rebelorb assets.
            bigorb = new Sprite2D();
            bigorb.LoadContent(theContentManager, "characters/rebelorb");
            bigorb.Source = new Rectangle(0, 0, 429, 65);
            bigorb.Position = new Vector2(100, 370);

            silence = new Sprite2D();
            silence.LoadContent(theContentManager, "characters/silence");
            silence.Source = new Rectangle(0, 0, 531, 61);
            silence.Position = new Vector2(100, 440);

            // The locked sprites repeat the unlocked positions row by row (160, 235, 310, 370,
            // 440). Their frames match in size except classiclocked, which is one pixel taller.
            greenlocked = new Sprite2D();
            greenlocked.LoadContent(theContentManager, "characters/greenlocked");
            greenlocked.Source = new Rectangle(0, 0, 609, 61);
            greenlocked.Position = new Vector2(100, 160);

            classiclocked = new Sprite2D();
            classiclocked.LoadContent(theContentManager, "characters/classiclocked");
            classiclocked.Source = new Rectangle(0, 0, 569, 62);
            classiclocked.Position = new Vector2(100, 235);

            quifflocked = new Sprite2D();
            quifflocked.LoadContent(theContentManager, "characters/quifflocked");
            quifflocked.Source = new Rectangle(0, 0, 648, 67);
            quifflocked.Position = new Vector2(100, 310);

            bigorblocked = new Sprite2D();
            bigorblocked.LoadContent(theContentManager, "characters/rebelorblocked");
            bigorblocked.Source = new Rectangle(0, 0, 429, 65);
            bigorblocked.Position = new Vector2(100, 370);

            silencelocked = new Sprite2D();
            silencelocked.LoadContent(theContentManager, "characters/silencelocked");
            silencelocked.Source = new Rectangle(0, 0, 531, 61);
            silencelocked.Position = new Vector2(100, 440);

        }
    }
}
