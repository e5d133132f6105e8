/*
 * Drives an enemy sprite that moves back and forth along one axis, steps through animation frames
 * on a sprite sheet, and answers collision queries against the player and the picnic blanket.
 * LoadContent picks the axis once, then each Update moves the enemy by speed, while collisions and
 * giveDirection flip the sign of speed. A caller sets countdown and drawgodmode, and Update clears
 * both once spawntimer runs out. The collision checks return 1 for a hit and 0 otherwise: circles
 * for the player, 16 by 16 rectangles at Position for the rest.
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
    class Enemy : Sprite2D
    {
        /// <summary>
        /// Counts Update calls; at 60 it advances the animation frame and starts again from 0.
        /// </summary>
        int timer = 0;
        private int speed = 3;
        private Vector2 mStartingPosition = Vector2.Zero;
        public bool countdown = false;
        /// <summary>
        /// Decremented once per Update while countdown is set. Nothing here restores it, so after
        /// one countdown has ended, a later one ends on the very next Update unless the caller
        /// resets this value.
        /// </summary>
        public int spawntimer = 120;

        private Rectangle collider;
        public Sprite2D orbishgodmode;
        public bool drawgodmode = false;

       
        Random Rand = new Random();
        int movement;
        Random enemyRandom = new Random();
        /// <summary>
        /// Left edge of the current 16-pixel frame column; it starts at 16 to match the Source set
        /// in LoadContent.
        /// </summary>
        private int x = 16;

       


        public void LoadContent(ContentManager theContentManager)
        {
            base.LoadContent(theContentManager, "inGame/enemy");

            orbishgodmode = new Sprite2D();
            orbishgodmode.LoadContent(theContentManager, "inGame/orbaway");

            Source = new Rectangle(16, 0, 16, 16);
            // Next(0, 2) yields 0 or 1: 0 moves the enemy along X and 1 along Y, fixed for its
            // lifetime.
            movement = Rand.Next(0, 2);

            enemyRandom = new Random();
        }

        public void Update(GameTime theGameTime)
        {
            timer += 1;

            // Built from the position before this update's move, so it trails the sprite by one
            // step of speed.
            collider = new Rectangle
                ((int)Position.X, (int)Position.Y,
                16, 16);


            
            if (movement == 0)
            {
                Position.X += speed;
            }

            

            if (movement != 0)
            {
                Position.Y += speed;
            }



            if (timer >= 60)
            {
                // Source is rebuilt before the wrap test below, so column 144 is shown for a full
                // period and the next advance goes from 0 to 16. Frames therefore run 16, 32, ...
                // 144 at 60 updates each, and column 0 is never shown.
                x += 16;
                Source = new Rectangle(x, 0, 16, 16);
                timer = 0;
            }

            if (x >= 144)
            {
                x = 0;
            }


            if (countdown == true)
            {
                spawntimer--;

                if(spawntimer <= 0)
                {
                    drawgodmode = false;
                    countdown = false;
                }
            }
        }

        public void giveDirection(Player p1)
        {                                               //Kept here intentionally so that unlocking, for example,
            if(movement == 0)                           //the silence tier doesn't change the way enemies move.
            {
                // This negates whatever sign speed has now, so the result depends on earlier
                // flips. With speed 3 and the player at or to the right of the enemy, speed
                // becomes -3, and a second call in the same situation turns it back to 3.
                if (p1.Position.X >= this.Position.X)
                {
                    speed = -speed;
                }
                
            }

            else if (movement != 0)
            {
                if (p1.Position.Y >= this.Position.Y)
                {
                    speed = -speed;
                }
            }
        }

        public void collisions(Viewport screen)
        {
            if (Position.X > screen.TitleSafeArea.Right)           //COLLISION WITH EDGE OF THE SCREEN
            {
                reverse();
            }

            if (Position.X < screen.TitleSafeArea.Left)
            {
                reverse();
            }

            // The lower limit sits 120 pixels above the bottom of the safe area, which keeps
            // enemies out of that strip.
            if (Position.Y > screen.TitleSafeArea.Bottom - 120)
            {
                reverse();
            }

            if (Position.Y < screen.TitleSafeArea.Top)
            {
                reverse();
            }
            
        }

        public void assignNewPosition(Viewport screen)
        {
            int randomX = 1;
            int randomY = 1;

             // Random.Next excludes its upper bound and throws if the lower bound is greater. With
             // a safe area running from 0 to 640, X falls in 32..575.
             randomX = enemyRandom.Next(screen.TitleSafeArea.Left + 32, screen.TitleSafeArea.Right - 64); 
            
              randomY = enemyRandom.Next(screen.TitleSafeArea.Top + 32, screen.TitleSafeArea.Bottom - 164);
            Position = new Vector2(randomX, randomY);
        }

        public void reverse()
        {
            speed = -speed;
        }

        public int collidePlayer(Player player)
        {
            Circle playerCircle = player.getCircle();
            Circle enemyCircle = this.getCircle();

            if (enemyCircle.Collision(playerCircle))
            {
                return 1;
            }

            return 0;
        }

        public int SpawncollidePlayer(Player player)
        {
            collider = new Rectangle
                ((int)Position.X, (int)Position.Y,
                16, 16);
            

            if (collider.Intersects(player.spawnCollider))
            {
                return 1;
            }

            return 0;
        }

        public int collideBlanket(PicnicBlanket blanket)
        {
            collider = new Rectangle
                ((int)Position.X, (int)Position.Y,
                16, 16);

            if (collider.Intersects(blanket.collider))
            {
                return 1;
            }

            return 0;
        }

        public int SpawncollideBlanket(PicnicBlanket blanket)
        {
            // Same rectangle test as collideBlanket, run against the blanket's collider.
            collider = new Rectangle
                ((int)Position.X, (int)Position.Y,
                16, 16);

            if (collider.Intersects(blanket.collider))
            {
                return 1;
            }

            return 0;
        }

        

        public Circle getCircle()
        {
            // For a 16 by 16 sprite, this gives a circle centred 8 pixels in on each axis, with
            // radius 8.
            return new Circle(new Vector2(Position.X + 8, Position.Y + 8), 8);
        }
    }
}
