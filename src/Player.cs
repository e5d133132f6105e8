/*
 * Drives one on-screen player sprite: movement from a chosen gamepad, a limited speed boost, a
 * frame-stepped walk animation, a spinning orb drawn on the player, and collision shapes for the
 * player and a 256-pixel area around it. Each frame the caller is expected to run controls to move
 * the player and set speed, collisions to clamp it to the title-safe area, and Update to rebuild
 * the rectangles and advance the animation and orb; handleSpeedgauge turns the remaining boost
 * into a gauge frame. setMainPlayer or setSecondPlayer must pick the pad first, and controller (1
 * or 2) chooses which of the two is read. Boost use is counted in speedtimer,
 * millisecondsBoosting, timeBoosted and haveBoosted, which other code reads.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace PieCollect
{
    class Player : Sprite2D
    {
        /// <summary>
        /// Normal speed; controls sets it to 10 while a boost is held and speedtimer is not zero,
        /// and back to 5 otherwise.
        /// </summary>
        public int speed = 5;
        /// <summary>
        /// Width and height of the square collider, also used by getCircle for the circle's centre
        /// offset and radius.
        /// </summary>
        public int colliderX = 32;
        public int colliderY = 32;
        public Rectangle collider;
        public Rectangle spawnCollider;
        /// <summary>
        /// Sprite for the square area around the player; Update keeps it over spawnCollider.
        /// </summary>
        public Sprite2D spawnrect;
        public Sprite2D OrbAway;
        /// <summary>
        /// Boost left to spend: controls takes one unit off per 100 ms of held boost and stops
        /// boosting at zero, and handleSpeedgauge reads it in bands of 20 up to 100.
        /// </summary>
        public int speedtimer;
        /// <summary>
        /// Picks the input source in controls: 1 reads the mainPlayer pad, 2 reads the secondPlayer
        /// pad, and any other value moves nothing.
        /// </summary>
        public int controller;
        public bool haveBoosted;
        public float timeBoosted;

        /// <summary>
        /// Running total of boost time in milliseconds, added to by either controller and read or
        /// set in seconds through the accessors below.
        /// </summary>
        float millisecondsBoosting;
        /// <summary>
        /// Game time of the last speedtimer drain, kept per controller so each enforces its own 100
        /// ms step.
        /// </summary>
        TimeSpan p1LastBoost;
        TimeSpan p2LastBoost;

        /// <summary>
        /// Both pad indices default to PlayerIndex.One until their setters run.
        /// </summary>
        PlayerIndex mainPlayer;
        PlayerIndex secondPlayer;

        /// <summary>
        /// Left edge of the current 32-pixel animation frame on the sprite sheet; 0 is the still
        /// frame and the walk cycle starts at 32.
        /// </summary>
        public int x = 32;//animation x value
        public int y;//animation y value
        float rotation;
        int timer;
        /// <summary>
        /// 2 * PI here is 6.28, so the orb's angle wraps just short of a full turn.
        /// </summary>
        float PI = 3.14f;
        /// <summary>
        /// First x that counts as past the last walk frame; Update wraps x back to 32 when it is
        /// reached.
        /// </summary>
        public int animationend;
        public bool animated = true;

        public void LoadContent(ContentManager theContentManager)
        {
            // Set starting position and pass the ContentManager to the base class
            this.Position = new Vector2(400, 400);

            // The base class loads the player sheet; the spawn square and orb are separate sprites
            // loaded from their own assets.
            base.LoadContent(theContentManager, "inGame/characterspritesheet");
            spawnrect = new Sprite2D();
            spawnrect.LoadContent(theContentManager, "inGame/spawnrect");
            // The 256-pixel source matches the 256-pixel spawnCollider that Update builds, so the
            // drawn square and its rectangle cover the same area.
            spawnrect.Source = new Rectangle(0, 0, 256, 256);

            OrbAway = new Sprite2D();
            OrbAway.LoadContent(theContentManager, "inGame/orbaway");
            // An origin of (21, 21) is the centre of the 42-pixel source, so setting Rotation
            // spins the orb in place rather than around a corner.
            OrbAway.Origin = new Vector2(21, 21);
            OrbAway.Source = new Rectangle(0, 0, 42, 42);

            // Shows frame (x, y) before the first Update so the sprite is not drawn with an unset
            // source.
            Source = new Rectangle(x, y, 32, 32);
        }

        /// <summary>
        /// Rebuilds every rectangle from the current Position, so it should run after controls and
        /// collisions in a frame or the shapes trail the drawn sprite by one frame.
        /// </summary>
        public void Update(GameTime theGameTime)
        {
            // Counts Update calls rather than elapsed time, so animation speed follows the frame
            // rate.
            timer++;//counts to update animation

            //moves collider for square
            this.collider = new Rectangle((int)this.Position.X,
                (int)this.Position.Y, colliderX, colliderY);
            //moves collider for player spawnrect
            this.spawnCollider = new Rectangle((int)this.Position.X-112,
                (int)this.Position.Y-112, 256, 256);
            //moves spawnrect
            this.spawnrect.Position.X = this.Position.X - 112;
            // The -112 offset centres the 256-pixel square on the player: the player's centre is
            // Position + 16, and -112 + 128 = 16.
            this.spawnrect.Position.Y = this.Position.Y - 112;

            //changes player animation
            this.Source = new Rectangle(x, y, 32, 32);

            //rotate the orbaway
            this.rotation += 0.1f;
            // The orb gets the angle before the wrap check, so it can show up to about 6.3 radians
            // and, after the reset to 0, next shows 0.1.
            this.OrbAway.Rotation = rotation;
            if (rotation >= 2 * PI)
            {
                rotation = 0;
            }

            // Example with animationend 128: x goes 32, 64, 96, each held for 5 calls, then
            // reaches 128 and wraps to 32 in the same call, so frame 128 is never shown.
            if (animated == true)//animates the player
            {
                //if timer has counted to 5, move to next piece of animation
                if (timer >= 5)
                {
                    x += 32;
                    timer = 0;
                }
                if (x >= animationend)//loop back around
                {
                    x = 32;
                }
            }

            else
            {
                // When not animated, the still frame at x = 0 is used; timer keeps counting, so
                // the next animated run may step on its first call.
                x = 0;
            }

            // Places the orb at the player's centre; with its 21-pixel origin the orb is centred
            // there.
            OrbAway.Position.X = this.Position.X + 16;
            OrbAway.Position.Y = this.Position.Y + 16;

            // Rebuilt after x changes so the draw uses this call's frame.
            this.Source = new Rectangle(x, y, 32, 32);
        }

        /// <summary>
        /// Movement runs before the boost check, so a change to speed made here takes effect on the
        /// next call, and diagonalMove also reflects the previous call's speed.
        /// </summary>
        public void controls(OptionsMenu options, GameTime theGameTime)
        {
            // Only read by the second controller's shoulder-button boost, where Right Shift also
            // counts as holding boost.
            KeyboardState keyboard = Keyboard.GetState();
            #region Controller
            if (controller == 1)
            {
                // Analog movement: values inside ±0.2 are ignored, and outside it the stick value
                // scales speed, so a stick at 0.5 with speed 5 moves 2.5 pixels.
                if (options.controlScheme == 0)
                {
                    if (GamePad.GetState(mainPlayer).ThumbSticks.Left.X < -0.2)
                    {
                        this.Position.X += speed * GamePad.GetState(mainPlayer).ThumbSticks.Left.X;
                    }

                    else if (GamePad.GetState(mainPlayer).ThumbSticks.Left.X > 0.2)
                    {
                        this.Position.X += speed * GamePad.GetState(mainPlayer).ThumbSticks.Left.X;
                    }

                    if (GamePad.GetState(mainPlayer).ThumbSticks.Left.Y > 0.2)
                    {
                        // Stick Y is positive when pushed up while screen Y grows downward, so the
                        // value is negated.
                        this.Position.Y += speed * GamePad.GetState(mainPlayer).ThumbSticks.Left.Y * -1;
                    }

                    else if (GamePad.GetState(mainPlayer).ThumbSticks.Left.Y < -0.2)
                    {
                        this.Position.Y += speed * GamePad.GetState(mainPlayer).ThumbSticks.Left.Y * -1;
                    }
                }

                if (options.controlScheme == 1)
                {
                    // A pressed diagonal is handled by two of the four blocks below, each adding
                    // diagonalMove on both axes; with Down and Left held, the Down and Left blocks
                    // each move (-1.707, +1.707), a total of about 3.41 per axis, roughly 4.8
                    // pixels along the diagonal, close to the straight speed of 5.
                    float diagonalMove = 1.707f;
                    // Doubling keeps diagonal travel in step with the boosted straight speed of
                    // 10.
                    if (speed == 10)
                    {
                        diagonalMove *= 2;
                    }


                    //Moves Down
                    if (GamePad.GetState(mainPlayer).DPad.Down == ButtonState.Pressed)
                    {
                        // With only Down held, the full speed applies on one axis; with a side
                        // also held, the smaller diagonal step is used instead.
                        if (GamePad.GetState(mainPlayer).DPad.Left != ButtonState.Pressed
                        && GamePad.GetState(mainPlayer).DPad.Right != ButtonState.Pressed)
                        {
                            this.Position.Y += speed;
                        }

                        else if (GamePad.GetState(mainPlayer).DPad.Left == ButtonState.Pressed)
                        {
                            this.Position.Y += diagonalMove;
                            this.Position.X -= diagonalMove;
                        }

                        else if (GamePad.GetState(mainPlayer).DPad.Right == ButtonState.Pressed)
                        {
                            this.Position.Y += diagonalMove;
                            this.Position.X += diagonalMove;

                         
                        }
                    }

                    //Moves Up
                    if (GamePad.GetState(mainPlayer).DPad.Up == ButtonState.Pressed)
                    {
                        if (GamePad.GetState(mainPlayer).DPad.Left != ButtonState.Pressed
                        && GamePad.GetState(mainPlayer).DPad.Right != ButtonState.Pressed)
                        {
                            this.Position.Y -= speed;
                        }

                        else if (GamePad.GetState(mainPlayer).DPad.Left == ButtonState.Pressed)
                        {
                            this.Position.Y -= diagonalMove;
                            this.Position.X -= diagonalMove;
                        }

                        else if (GamePad.GetState(mainPlayer).DPad.Right == ButtonState.Pressed)
                        {
                            this.Position.Y -= diagonalMove;
                            this.Position.X += diagonalMove;
                        }
                    }

                    //Moves Left
                    if (GamePad.GetState(mainPlayer).DPad.Left == ButtonState.Pressed)
                    {
                        if (GamePad.GetState(mainPlayer).DPad.Down != ButtonState.Pressed
                         && GamePad.GetState(mainPlayer).DPad.Up != ButtonState.Pressed)
                        {
                            this.Position.X -= speed;
                        }

                        else if (GamePad.GetState(mainPlayer).DPad.Up == ButtonState.Pressed)
                        {
                            this.Position.Y -= diagonalMove;
                            this.Position.X -= diagonalMove;
                        }

                        else if (GamePad.GetState(mainPlayer).DPad.Down == ButtonState.Pressed)
                        {
                            this.Position.Y += diagonalMove;
                            this.Position.X -= diagonalMove;
                        }
                    }

                    //Moves Right
                    if (GamePad.GetState(mainPlayer).DPad.Right == ButtonState.Pressed)
                    {
                        if (GamePad.GetState(mainPlayer).DPad.Up != ButtonState.Pressed
                        && GamePad.GetState(mainPlayer).DPad.Down != ButtonState.Pressed)
                        {
                            this.Position.X += speed;
                        }

                        else if (GamePad.GetState(mainPlayer).DPad.Up == ButtonState.Pressed)
                        {
                            this.Position.Y -= diagonalMove;
                            this.Position.X += diagonalMove;
                        }

                        else if (GamePad.GetState(mainPlayer).DPad.Down == ButtonState.Pressed)
                        {
                            this.Position.Y += diagonalMove;
                            this.Position.X += diagonalMove;
                        }
                    }
                }

                // Shoulder-button boost: either shoulder held spends speedtimer while it lasts.
                if (options.speedScheme == 0)
                {
                    if (GamePad.GetState(mainPlayer).Buttons.RightShoulder == ButtonState.Pressed ||
                        GamePad.GetState(mainPlayer).Buttons.LeftShoulder == ButtonState.Pressed)
                    {
                        // At zero the boost is spent, so speed falls back to 5 even while the
                        // button is held; speedtimer never drops below zero through this path.
                        if (speedtimer != 0)
                        {
                            speed = 10;

                            // Rate-limits the drain to one unit per 100 ms of game time however
                            // many frames run in between; starting at 100, a held boost lasts
                            // about 10 seconds.
                            if (theGameTime.TotalGameTime.TotalMilliseconds - p1LastBoost.TotalMilliseconds >= 100)
                            {
                                speedtimer--;
                                p1LastBoost = theGameTime.TotalGameTime;
                            }
                            // Only the first-controller branches add to timeBoosted and set
                            // haveBoosted. Both controllers add to millisecondsBoosting.
                            timeBoosted += theGameTime.ElapsedGameTime.Milliseconds;
                            haveBoosted = true;
                            // ElapsedGameTime.Milliseconds is the milliseconds part of the frame's
                            // elapsed time, added once per call while boosting.
                            millisecondsBoosting += theGameTime.ElapsedGameTime.Milliseconds;
                        }
                        else
                        {
                            speed = 5;
                        }
                    }

                    else if (GamePad.GetState(mainPlayer).Buttons.RightShoulder == ButtonState.Released ||
                        GamePad.GetState(mainPlayer).Buttons.LeftShoulder == ButtonState.Released)
                    {
                        speed = 5;
                    }
                }

                // Trigger boost: a trigger pulled at least halfway counts as held, with the same
                // drain and timing as the shoulder version.
                if (options.speedScheme == 1)
                {
                    if (GamePad.GetState(mainPlayer).Triggers.Right >= 0.5 ||
                        GamePad.GetState(mainPlayer).Triggers.Left >= 0.5)
                    {
                        if (speedtimer != 0)
                        {
                            speed = 10;

                            if (theGameTime.TotalGameTime.TotalMilliseconds - p1LastBoost.TotalMilliseconds >= 100)
                            {
                                speedtimer--;
                                p1LastBoost = theGameTime.TotalGameTime;
                            }
                            timeBoosted += theGameTime.ElapsedGameTime.Milliseconds;
                            haveBoosted = true;
                            millisecondsBoosting += theGameTime.ElapsedGameTime.Milliseconds;
                        }
                        else
                        {
                            speed = 5;
                        }
                    }

                    else if (GamePad.GetState(mainPlayer).Triggers.Right < 0.5 ||
                        GamePad.GetState(mainPlayer).Triggers.Left < 0.5)
                    {
                        speed = 5;
                    }
                }
            }
            #endregion
            #region secondController
            if (controller == 2)
            {
                // Same analog handling as the first controller, reading the secondPlayer pad and
                // controlScheme2.
                if (options.controlScheme2 == 0)
                {
                    if (GamePad.GetState(secondPlayer).ThumbSticks.Left.X < -0.2)
                    {
                        this.Position.X += speed * GamePad.GetState(secondPlayer).ThumbSticks.Left.X;
                    }

                    else if (GamePad.GetState(secondPlayer).ThumbSticks.Left.X > 0.2)
                    {
                        this.Position.X += speed * GamePad.GetState(secondPlayer).ThumbSticks.Left.X;
                    }

                    if (GamePad.GetState(secondPlayer).ThumbSticks.Left.Y > 0.2)
                    {
                        this.Position.Y += speed * GamePad.GetState(secondPlayer).ThumbSticks.Left.Y * -1;
                    }

                    else if (GamePad.GetState(secondPlayer).ThumbSticks.Left.Y < -0.2)
                    {
                        this.Position.Y += speed * GamePad.GetState(secondPlayer).ThumbSticks.Left.Y * -1;
                    }
                }

                if (options.controlScheme2 == 1)
                {
                    // Same diagonal stepping as the first controller, doubled when the previous
                    // call left speed at 10.
                    float diagonalMove = 1.707f;

                    if (speed == 10)
                    {
                        diagonalMove *= 2;
                    }
                    //Moves Down
                    if (GamePad.GetState(secondPlayer).DPad.Down == ButtonState.Pressed)
                    {
                        if (GamePad.GetState(secondPlayer).DPad.Left != ButtonState.Pressed
                            && GamePad.GetState(secondPlayer).DPad.Right != ButtonState.Pressed)
                        {
                            this.Position.Y += speed;
                        }

                        else if (GamePad.GetState(secondPlayer).DPad.Left == ButtonState.Pressed)
                        {
                            this.Position.Y += diagonalMove;
                            this.Position.X -= diagonalMove;
                        }

                        else if (GamePad.GetState(secondPlayer).DPad.Right == ButtonState.Pressed)
                        {
                            this.Position.Y += diagonalMove;
                            this.Position.X += diagonalMove;
                        }
                    }

                    //Moves Up
                    if (GamePad.GetState(secondPlayer).DPad.Up == ButtonState.Pressed)
                    {
                        if (GamePad.GetState(secondPlayer).DPad.Left != ButtonState.Pressed
                                            && GamePad.GetState(secondPlayer).DPad.Right != ButtonState.Pressed)
                        {
                            this.Position.Y -= speed;
                        }

                        else if (GamePad.GetState(secondPlayer).DPad.Left == ButtonState.Pressed)
                        {
                            this.Position.Y -= diagonalMove;
                            this.Position.X -= diagonalMove;
                        }

                        else if (GamePad.GetState(secondPlayer).DPad.Right == ButtonState.Pressed)
                        {
                            this.Position.Y -= diagonalMove;
                            this.Position.X += diagonalMove;
                        }
                    }

                    //Moves Left
                    if (GamePad.GetState(secondPlayer).DPad.Left == ButtonState.Pressed)
                    {
                        if (GamePad.GetState(secondPlayer).DPad.Down != ButtonState.Pressed
                            && GamePad.GetState(secondPlayer).DPad.Up != ButtonState.Pressed)
                        {
                            this.Position.X -= speed;
                        }

                        else if (GamePad.GetState(secondPlayer).DPad.Up == ButtonState.Pressed)
                        {
                            this.Position.Y -= diagonalMove;
                            this.Position.X -= diagonalMove;
                        }

                        else if (GamePad.GetState(secondPlayer).DPad.Down == ButtonState.Pressed)
                        {
                            this.Position.Y += diagonalMove;
                            this.Position.X -= diagonalMove;
                        }
                    }

                    //Moves Right
                    if (GamePad.GetState(secondPlayer).DPad.Right == ButtonState.Pressed)
                    {

                        if (GamePad.GetState(secondPlayer).DPad.Up != ButtonState.Pressed
                            && GamePad.GetState(secondPlayer).DPad.Down != ButtonState.Pressed)
                        {
                            this.Position.X += speed;
                        }

                        else if (GamePad.GetState(secondPlayer).DPad.Up == ButtonState.Pressed)
                        {
                            this.Position.Y -= diagonalMove;
                            this.Position.X += diagonalMove;
                        }

                        else if (GamePad.GetState(secondPlayer).DPad.Down == ButtonState.Pressed)
                        {
                            this.Position.Y += diagonalMove;
                            this.Position.X += diagonalMove;
                        }
                    }
                }

                // Like the first controller's shoulder boost, but Right Shift on the keyboard also
                // counts, and only millisecondsBoosting is added to.
                if (options.speedScheme2 == 0)
                {
                    if (GamePad.GetState(secondPlayer).Buttons.RightShoulder == ButtonState.Pressed ||
                        GamePad.GetState(secondPlayer).Buttons.LeftShoulder == ButtonState.Pressed ||
                        (keyboard.IsKeyDown(Keys.RightShift)))
                    {
                        if (speedtimer != 0)
                        {
                            speed = 10;
                            // Player two's drain is timed against TotalGameTime, like player
                            // one's. p2LastBoost must always be set from the same clock it is
                            // compared to.
                            if (theGameTime.TotalGameTime.TotalMilliseconds - p2LastBoost.TotalMilliseconds >= 100)
                            {
                                speedtimer--;
                                p2LastBoost = theGameTime.TotalGameTime;
                            }
                            millisecondsBoosting += theGameTime.ElapsedGameTime.Milliseconds;
                        }
                        else
                        {
                            speed = 5;
                        }
                    }

                    else if (GamePad.GetState(secondPlayer).Buttons.RightShoulder == ButtonState.Released ||
                        GamePad.GetState(secondPlayer).Buttons.LeftShoulder == ButtonState.Released)
                    {
                        speed = 5;
                    }
                }

                // Trigger boost for the second pad, drained against p2LastBoost so the two
                // players' timing stays separate.
                if (options.speedScheme2 == 1)
                {
                    if (GamePad.GetState(secondPlayer).Triggers.Right >= 0.5 ||
                        GamePad.GetState(secondPlayer).Triggers.Left >= 0.5)
                    {
                        if (speedtimer != 0)
                        {
                            speed = 10;
                            if (theGameTime.TotalGameTime.TotalMilliseconds - p2LastBoost.TotalMilliseconds >= 100)
                            {
                                speedtimer--;
                                p2LastBoost = theGameTime.TotalGameTime;
                            }
                            millisecondsBoosting += theGameTime.ElapsedGameTime.Milliseconds;
                        }
                        else
                        {
                            speed = 5;
                        }
                    }

                    else if (GamePad.GetState(secondPlayer).Triggers.Right < 0.5 ||
                        GamePad.GetState(secondPlayer).Triggers.Left < 0.5)
                    {
                        speed = 5;
                    }
                }
            }
            #endregion
        }


        /// <summary>
        /// Returns 1 when the options select blanket scheme 1 and 0 for any other value; the
        /// options object is only read.
        /// </summary>
        public int deployBlanket(OptionsMenu options)
        {
            if(options.blanketScheme == 1)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Clamps the top-left corner of the player to the title-safe area; the bottom limit sits
        /// 50 pixels above the safe bottom, and at the right limit the 32-pixel sprite extends past
        /// Right.
        /// </summary>
        public void collisions(Viewport screen)
        {
            if (this.Position.X > screen.TitleSafeArea.Right)
            {
                this.Position.X = screen.TitleSafeArea.Right;
            }
            if (this.Position.X < screen.TitleSafeArea.Left)
            {
                this.Position.X = screen.TitleSafeArea.Left;
            }
            if (this.Position.Y > screen.TitleSafeArea.Bottom - 50)
            {
                // Example: with a safe bottom of 700, any Y above 650 becomes 650.
                this.Position.Y = screen.TitleSafeArea.Bottom - 50;
            }
            if (this.Position.Y < screen.TitleSafeArea.Top)
            {
                this.Position.Y = screen.TitleSafeArea.Top;
            }

            // The clamp may have moved the player after Update placed the orb, so the orb is
            // re-centred here; collider and spawnCollider keep the old position until the next
            // Update.
            OrbAway.Position.X = this.Position.X + 16;
            OrbAway.Position.Y = this.Position.Y + 16;
        }

        /// <summary>
        /// Maps remaining boost to a gauge frame offset in steps of 508: 45 gives 1016 and 100
        /// gives 2540. Values 1 to 19 and above 100 match no band and leave gauge.X unchanged.
        /// </summary>
        public void handleSpeedgauge(Gauge gauge)
        {
            if (speedtimer == 0)
            {
                gauge.X = 0;
            }
            else if (speedtimer >= 20 && speedtimer < 40)
            {
                gauge.X = 508;
            }
            else if (speedtimer >= 40 && speedtimer < 60)
            {
                gauge.X = 1016;
            }
            else if (speedtimer >= 60 && speedtimer < 80)
            {
                gauge.X = 1524;
            }
            else if (speedtimer >= 80 && speedtimer < 100)
            {
                gauge.X = 2032;
            }
            else if (speedtimer == 100)
            {
                gauge.X = 2540;
            }
        }

        /// <summary>
        /// Float division, so 1500 ms returns 1.5 seconds.
        /// </summary>
        public float getSecondsBoosting()
        {
            return millisecondsBoosting / 1000;
        }

        /// <summary>
        /// Inverse of getSecondsBoosting; setting 2.5 stores 2500 ms, and 0 clears the running
        /// total.
        /// </summary>
        public void setSecondsBoosting(float value)
        {
            millisecondsBoosting = value * 1000;
        }

        public Circle getCircle()
        {
            // With the default 32-pixel collider the circle is centred at Position + (16, 16) with
            // radius 16; the centre offset uses integer division and the radius float division, so
            // a collider width of 33 gives offset 16 and radius 16.5.
            return new Circle( new Vector2(this.Position.X + colliderX / 2, this.Position.Y + colliderY / 2), (float)this.colliderX / 2);
        }

        /// <summary>
        /// Sets which pad the first-controller branch of controls reads; call it before controls
        /// when controller is 1.
        /// </summary>
        public void setMainPlayer(PlayerIndex mainPlayer)
        {
            this.mainPlayer = mainPlayer;
        }

        /// <summary>
        /// Sets which pad the second-controller branch of controls reads; call it before controls
        /// when controller is 2.
        /// </summary>
        public void setSecondPlayer(PlayerIndex secondPlayer)
        {
            this.secondPlayer = secondPlayer;
        }
    }
}
