using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System;

namespace PieCollect
{
    class Pie : Sprite2D
    {
        public int colliderX = 32;
        public int colliderY = 32;
        public Rectangle collider;
        private Random Rand;

        public void LoadContent(ContentManager theContentManager)
        {
            Position = new Vector2(200, 200);

            base.LoadContent(theContentManager, "inGame/pie");
            Source = new Rectangle(0, 0, 64, 64);

            // Scale 0.5 draws the 64 px image at 32 px to match the 32 px collider.
            Rand = new Random();
            Scale = .5f;
        }

        public void Update(GameTime theGameTime)
        {
            // colliderY is passed as width and colliderX as height; they match while both are 32.
            collider = new Rectangle((int)Position.X, (int)Position.Y, colliderY, colliderX);
        }


        public int collision(Player player, Viewport screen)
        {
            //creates a circle from the player's and the pie's centers and its radius
            //for easier and more accurate collision detection
            Circle playerCircle = player.getCircle();
            Circle pieCircle = this.getCircle();
            if (pieCircle.Collision(playerCircle))
            {
                //player gets points for colliding with pie + reassigns new position to pie
                assignNewPosition(screen);
                // Keeps picking positions until the pie is clear of the player's spawn area; this
                // loop never ends if no spot clears it.
                while(SpawncollidePlayer(player) == 1)
                {
                    assignNewPosition(screen);
                }
                return 1;
            }
            return 0;
        }

        public int SpawncollidePlayer(Player player)
        {
            // Overwrites collider with a 16x16 box; Update restores the 32x32 one next frame.
            collider = new Rectangle((int)Position.X, (int)Position.Y, 16, 16);
            if (collider.Intersects(player.spawnCollider))
            {
                return 1;
            }
            return 0;
        }

        //called when the player hits a pie
        //gets a new random position within the screen dimensions
        public void assignNewPosition(Viewport screen)
        {
            // A new Random every call is seeded from the clock, so calls close in time can give
            // the same spot.
            Rand = new Random();
            //only assigns a valid position
            int x = Rand.Next(screen.TitleSafeArea.Left + 64, screen.TitleSafeArea.Right - 92);
            // The wider bottom margin keeps pies farther from the lower edge than the top.
            int y = Rand.Next(screen.TitleSafeArea.Top + 64, screen.TitleSafeArea.Bottom - 196);
            Position = new Vector2(x, y);
        }

        //converting a Rectangle into a Circle        
        public Circle getCircle()
        {
            // Circle centred on the 32 px box, e.g. a pie at (200,200) gives centre (216,216),
            // radius 16.
            return new Circle(new Vector2(Position.X+(colliderX/2), Position.Y+(colliderY/2)), colliderX/2f);
        }
    }
}
