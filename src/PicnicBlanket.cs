/*
 * Animates a picnic blanket from a sprite sheet of 100×100 frames, where the row (y) picks a
 * colour and an opening or closing strip and the column (x) picks the frame. beginAnimation steps
 * x forward through the opening row, and beginDeAnimation steps it back through the closing row.
 * Each Update rebuilds the source rectangle and a 100×100 collider at Position. Both animations
 * share one frame timer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace PieCollect
{
    class PicnicBlanket : Sprite2D
    {
        public Rectangle collider;
        public int x;
        public int y;

        /// <summary>
        /// Each row value below is a pixel offset into the sheet; the closing strip for a colour
        /// sits 100 pixels below its opening strip.
        /// </summary>
        public int colour; //0 red, 1 blue, 2 green, 3 classic, 4 bigorb, 5 quiff, 6 silence
        public int red = 0;
        public int redclose = 100;
        public int blue = 200;
        public int blueclose = 300;
        public int green = 400;
        public int greenclose = 500;
        public int classic = 600;
        public int classicclose = 700;
        public int bigorb = 1000;
        public int bigorbclose = 1100;
        public int quiff = 800;
        public int quiffclose = 900;
        public int silence = 1200;
        public int silenceclose = 1300;

        public int width = 100;
        public int height = 100;
        public bool animate;
        public bool deAnimate;
        public int timer;

        public void LoadContent(ContentManager theContentManager)
        {
            Position = new Vector2(0, 0);
            base.LoadContent(theContentManager, "inGame/picnic_blanket_final");
            Source = new Rectangle(x, y, 100, 100);
        }

        public void Update(GameTime theGameTime)
        {
            collider = new Rectangle((int)Position.X, (int)Position.Y, width, height);
            
            //animate blanket
            if(animate)
            {
                timer++;
                // A colour outside 0 to 6 leaves y at its previous row.
                if (colour == 0)
                    y = red;
                else if (colour == 1)
                    y = blue;
                else if (colour == 2)
                    y = green;
                else if (colour == 3)
                    y = classic;
                else if (colour == 4)
                    y = bigorb;
                else if (colour == 5)
                    y = quiff;
                else if (colour == 6)
                    y = silence;
                // Advances one column every 5 updates. From x = 0 it reaches 800 after eight
                // steps, and the ninth step to 900 clamps back to 800 and stops, so the last frame
                // stays on screen.
                if(timer >= 5)
                {
                    x += 100;
                    timer = 0;
                    if(x>800)
                    {
                        animate = false;
                        x = 800;
                    }
                }
            }

            if (deAnimate)
            {
                timer++;
                if (colour == 0)
                    y = redclose;
                else if (colour == 1)
                    y = blueclose;
                else if (colour == 2)
                    y = greenclose;
                else if (colour == 3)
                    y = classicclose;
                else if (colour == 4)
                    y = bigorbclose;
                else if (colour == 5)
                    y = quiffclose;
                else if (colour == 6)
                    y = silenceclose;
                // Closing steps one column every 6 updates. From 800 it goes down to 100, and the
                // next step to 0 ends the animation.
                if(timer >= 6)
                {
                    x -= 100;
                    timer = 0;
                    if (x < 100)
                    {
                        deAnimate = false;
                        x = 0;
                    }
                }
            }
           Source = new Rectangle(x, y, 100, 100);   
        }

        /// <summary>
        /// Resets neither x nor timer, so the opening continues from the current column.
        /// </summary>
        public void beginAnimation()
        {
            animate = true;
        }
        
        public void endAnimation()
        {
            animate = false;
        }
        
        public void beginDeAnimation()
        {
            deAnimate = true;
        }

        public void endDeAnimation()
        {
            deAnimate = false;
        }
    }
}
