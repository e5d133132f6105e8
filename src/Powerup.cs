/*
 * Animated pickup that steps through 32-pixel frames of a sprite sheet, reports a hit when its
 * circle overlaps the player's, and then jumps to a random spot on screen. LoadContent must run
 * before Update or assignNewPosition, since it creates the random generator. Spawn checks use a
 * smaller 16-pixel box against the player's and pie's colliders.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PieCollect
{
    class Powerup : Sprite2D
    {
        Rectangle collider;
        private Random Rand;
        int timer = 0;
        public int x = 32;
        public int y;
        public int first = 1;

        public void LoadContent(ContentManager theContentManager)
        {
            Position = new Vector2(200, 200);
            base.LoadContent(theContentManager, "inGame/powerup_sprite");
            Source = new Rectangle(0, 0, 32, 32);
            Rand = new Random();
        }
        public void Update(GameTime theGameTime)
        {
            timer++;
            collider = new Rectangle((int)Position.X, (int)Position.Y , 32, 32);
            // Source takes x and y before they advance below, so the frame drawn lags the counter
            // by one Update.
            Source = new Rectangle(x, y, 32, 32);
            
            // Frames advance every fifth Update call, not by elapsed time.
            if(timer >= 5)
            {
                
                x += 32;
                timer = 0;
            }
            // Row 0 plays once: x climbs 32, 64, 96, and on reaching 128 the animation moves to
            // row 1 (y=32) starting at x=0.
            if (first == 1 &&  x >= 32 * 4)
            {
                //for sprite looping (currently no transition) 
                x = 0;
                y = 32;
                first = 0;
            }
            // Row 1 then loops: on reaching 416, x returns to 32, so frame x=0 of row 1 shows only
            // on the first pass.
            if (first == 0 && x >= 32 * 13)
            {
                x = 32;
            }
        }
        public int collision(Player player, Viewport screen)
        {
            Circle playerCircle = player.getCircle();
            Circle powerupCircle = this.getCircle();
            if (powerupCircle.Collision(playerCircle))
            {
                // A hit relocates the pickup and restarts its animation on row 0 before returning
                // 1.
                reset(screen);
                return 1;
            }
            else
                return 0;
        }
        public void reset(Viewport screen)
        {
            assignNewPosition(screen);
            first = 1;
            x = 32;
            y = 0;
        }
        public void assignNewPosition(Viewport screen)
        {
            // Keeps the pickup 100 px from the left and right edges, 50 px from the top and 180 px
            // from the bottom. The upper bound is exclusive, and a viewport narrower than 200 px
            // makes Random.Next throw.
            int randomX = Rand.Next(100, screen.Width - 100);
            int randomY = Rand.Next(50, screen.Height - 180);
            this.Position = new Vector2(randomX, randomY);
        }
        public int SpawncollidePlayer(Player player)
        {
            // Replaces the 32x32 box built in Update with a 16x16 one, which stays until the next
            // Update.
            collider = new Rectangle((int)Position.X, (int)Position.Y, 16, 16);
            if (this.collider.Intersects(player.spawnCollider))
            {
                return 1;
            }

            return 0;
        }
        public int SpawncollidePie(Pie thePie)
        {
            collider = new Rectangle((int)Position.X, (int)Position.Y, 16, 16);
            if (this.collider.Intersects(thePie.collider))
            {
                return 1;
            }
            return 0;
        }
        public Circle getCircle()
        {
            // The centre is the middle of the 32x32 frame: position (200,200) gives centre
            // (216,216) with radius 16.
            return new Circle(new Vector2(Position.X + 16, Position.Y + 16), 16);
        }
    }
}
