/*
 * Shows power-up messages. LoadContent loads five text sprites, and other code sets textID to ask
 * for one of them. Update turns that request into the matching draw flag and clears textID, and it
 * can also add elapsed time to counter. The PowerupText itself loads no texture of its own here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PieCollect
{
    class PowerupText : Sprite2D
    {
        public int textID;
        public Sprite2D points;
        public Sprite2D pie;
        public Sprite2D orb;
        public Sprite2D small;
        public Sprite2D blanket;
        public bool drawPoints;
        public bool drawPie;
        public bool drawSmall;
        public bool drawOrb;
        public bool drawBlanket;
        public int counter;
        public bool startCounter;

        public void LoadContent(ContentManager theContentManager)
        {
            points = new Sprite2D();
            pie = new Sprite2D();
            orb = new Sprite2D();
            small = new Sprite2D();
            blanket = new Sprite2D();
            
            points.LoadContent(theContentManager, "inGame/text/25points");
            pie.LoadContent(theContentManager, "inGame/text/big-pie");
            orb.LoadContent(theContentManager, "inGame/text/orb-away");
            small.LoadContent(theContentManager, "inGame/text/small-sweeper");
            blanket.LoadContent(theContentManager, "inGame/text/picnic-blanket");
        }

        public void Update(GameTime theGameTime)
        {
            // IDs 1 to 5 map to big pie, small sweeper, 25 points, orb away and picnic blanket.
            // Clearing textID makes each request fire once, and any other value is ignored. The
            // draw flags are only set here, never cleared.
            switch (textID)
            {
                case 1:
                    drawPie = true;
                    textID = 0;
                    break;
                case 2:
                    drawSmall = true;
                    textID = 0;
                    break;
                case 3:
                    drawPoints = true;
                    textID = 0;
                    break;
                case 4:
                    drawOrb = true;
                    textID = 0;
                    break;
                case 5:
                    drawBlanket = true;
                    textID = 0;
                    break;
                default:
                    break;
            }


            // counter grows by elapsed milliseconds while startCounter is set and is not reset
            // here.
            if (startCounter)
                counter += theGameTime.ElapsedGameTime.Milliseconds;
            
        }
    }


}
