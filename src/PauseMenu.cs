/*
 * Runs a pause menu where two gamepads move one shared cursor over four buttons, and reports a
 * selection as an integer code. LoadContent lays out the buttons below the menu's Position and
 * derives one cursor spot per button. Update must run before nextState each frame: Update places
 * the cursor at cursorPos[cursorindex], and nextState chooses its result by comparing the cursor's
 * position with those spots. Each pad has its own debounce flag for moving and its own latch on A,
 * so a selection fires when A is released, not when it is pressed.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PieCollect
{
    class PauseMenu : Sprite2D
    {
        


        /// <summary>
        /// Until set, both pad fields hold PlayerIndex.One, the enum's zero value, and then both
        /// halves of every input check read the same pad.
        /// </summary>
        private PlayerIndex mainPlayer;
        private PlayerIndex secondPlayer;
        public MenuButton restart;
        public MenuButton options;
        public MenuButton unlockables;
        public MenuButton exit;
        public MenuButton fullgame;
        
        private Vector2 mStartingPosition = Vector2.Zero;

        /// <summary>
        /// Index into cursorPos, kept in 0..3 by the wrapping in Update.
        /// </summary>
        public int cursorindex = 0;
        private int timer = 0;
        /// <summary>
        /// Must equal the number of entries added to buttonPos, since the cursor loop reads
        /// buttonPos up to numOptions - 1.
        /// </summary>
        int numOptions = 4;

        // A cursor to help us display which option
        // the player has currently selected
        public MenuCursor cursor;
        public List<Vector2> cursorPos;
        public List<Vector2> buttonPos;

        /// <summary>
        /// Set when a pad moves the cursor and cleared only once that pad returns to neutral, so
        /// holding a direction moves one slot per push; moved belongs to mainPlayer and moved2 to
        /// secondPlayer.
        /// </summary>
        bool moved = false;
        bool moved2 = false;
        /// <summary>
        /// Each flag latches an A press on one pad until nextState sees that pad release A.
        /// </summary>
        bool pressed = false;
        bool pressed2 = false;

        public void LoadContent(ContentManager theContentManager)
        {
            // Buttons are placed 30 pixels apart starting 30 below this point: at x 330 and y 180,
            // 210, 240 and 270.
            Position  = new Vector2(310,150);

            cursorPos = new List<Vector2>(numOptions);
            buttonPos = new List<Vector2>(numOptions);
            

            restart = new MenuButton();
            restart.LoadContent(theContentManager, "MainMenu/restartgame");
            restart.Position = Position + new Vector2(20, 30);
            buttonPos.Add(restart.Position);

            options = new MenuButton();
            options.LoadContent(theContentManager, "MainMenu/Options");
            options.Position = Position + new Vector2(20, 60);
            buttonPos.Add(options.Position);

            unlockables = new MenuButton();
            unlockables.LoadContent(theContentManager, "MainMenu/Unlockables");
            unlockables.Position = Position + new Vector2(20, 90);
            buttonPos.Add(unlockables.Position);

            fullgame = new MenuButton();
            fullgame.LoadContent(theContentManager, "MainMenu/GetFull");
            // Drawn at the same spot as unlockables but never added to buttonPos, so it takes no
            // cursor slot and the menu keeps four positions.
            fullgame.Source = new Rectangle(109, 0, 133, 19);
            fullgame.Position = Position + new Vector2(20, 90);

            exit = new MenuButton();
            exit.LoadContent(theContentManager, "MainMenu/Exit2");
            exit.Position = Position + new Vector2(20, 120);
            buttonPos.Add(exit.Position);


           

            // Load the cursor
            cursor = new MenuCursor();
            cursor.contentName = "inGame/pie";
            cursor.horizSize = 64;
            cursor.vertSize = 64;
            cursor.LoadContent(theContentManager);
            cursor.Source = new Rectangle(0, 0, cursor.horizSize, cursor.vertSize);

            // Place one cursor position to the left of each button
            for (int i = 0; i < numOptions; i++)
            {
                // Puts each cursor spot 40 pixels left of and 5 pixels above its button; for
                // restart at (330, 180) the spot is (290, 175).
                cursorPos.Add(buttonPos[i] + new Vector2(-40, -5));
            }

            Source = new Rectangle(0, 0, 256, 256);
        }

        

        public int Update(GameTime theGameTime)
        {
            if(moved == false)
            {
                if (GamePad.GetState(mainPlayer).ThumbSticks.Left.Y <= -.25 || GamePad.GetState(mainPlayer).DPad.Down == ButtonState.Pressed)
                {
                    // Moving down from slot 3 wraps to 0, and moving up from slot 0 wraps to 3.
                    if (cursorindex < numOptions - 1)
                    {   
                        cursorindex += 1;
                        timer = 0;
                        moved = true;
                    }
                    else
                    {
                        cursorindex = 0;
                        timer = 0;
                        moved = true;
                    }
                }

                // This test is in the same block as the down test, so if a pad reports both down
                // and up in one update, the two moves cancel out.
                if (GamePad.GetState(mainPlayer).ThumbSticks.Left.Y >= .25 || GamePad.GetState(mainPlayer).DPad.Up == ButtonState.Pressed)
                {
                    if (cursorindex > 0)
                    {
                        cursorindex -= 1;
                        timer = 0;
                        moved = true;
                    }
                    else
                    {
                        cursorindex = numOptions - 1;
                        timer = 0;
                        moved = true;
                    }
                }
            }

            // The second pad changes the same cursorindex but has its own flag, so both pads can
            // move the cursor in a single update.
            if (moved2 == false)
            {
                if (GamePad.GetState(secondPlayer).ThumbSticks.Left.Y <= -.25 || GamePad.GetState(secondPlayer).DPad.Down == ButtonState.Pressed)
                {
                    if (cursorindex < numOptions - 1)
                    {
                        cursorindex += 1;
                        timer = 0;
                        moved2 = true;
                    }
                    else
                    {
                        cursorindex = 0;
                        timer = 0;
                        moved2 = true;
                    }
                }

                if (GamePad.GetState(secondPlayer).ThumbSticks.Left.Y >= .25 || GamePad.GetState(secondPlayer).DPad.Up == ButtonState.Pressed)
                {
                    if (cursorindex > 0)
                    {
                        cursorindex -= 1;
                        timer = 0;
                        moved2 = true;
                    }
                    else
                    {
                        cursorindex = numOptions - 1;
                        timer = 0;
                        moved2 = true;
                    }
                }
            }

            

            // Neutral means the stick is within ±0.25 and both D-pad directions are released; only
            // then can that pad move the cursor again.
            if (GamePad.GetState(mainPlayer).ThumbSticks.Left.Y <= .25 && GamePad.GetState(mainPlayer).ThumbSticks.Left.Y >= -.25 && GamePad.GetState(mainPlayer).DPad.Down == ButtonState.Released && GamePad.GetState(mainPlayer).DPad.Up == ButtonState.Released)
            {
                moved = false;
            }

            if (GamePad.GetState(secondPlayer).ThumbSticks.Left.Y <= .25 && GamePad.GetState(secondPlayer).ThumbSticks.Left.Y >= -.25 && GamePad.GetState(secondPlayer).DPad.Down == ButtonState.Released && GamePad.GetState(secondPlayer).DPad.Up == ButtonState.Released)
            {
                moved2 = false;
            }



            if (timer == 15)
            {
                moved = false;
            }

            // Set the cursor according to the position of cursorIndex in cursorPos.
            cursor.Position = cursorPos[cursorindex];

            // Returns 1 on every update while B is held on either pad, not only on the first
            // press.
            if (GamePad.GetState(mainPlayer).Buttons.B == ButtonState.Pressed || GamePad.GetState(secondPlayer).Buttons.B == ButtonState.Pressed)
            {
                return 1;
            }


            return 0;
        }

        public int nextState()
        {
            if (GamePad.GetState(mainPlayer).Buttons.A == ButtonState.Pressed)
                pressed = true;

            if (GamePad.GetState(secondPlayer).Buttons.A == ButtonState.Pressed)
                pressed2 = true;

            // && binds tighter than ||, so this reads as (main pad pressed then released A) or
            // (second pad pressed then released A).
            if (pressed == true && GamePad.GetState(mainPlayer).Buttons.A == ButtonState.Released || pressed2 == true && GamePad.GetState(secondPlayer).Buttons.A == ButtonState.Released)
            {
               

                // The codes are 3 for the first slot, 1 for the second and 2 for the fourth; the
                // third slot's code depends on which pad released.
                if (cursor.Position == cursorPos[0])
                {
                    pressed = false;
                    pressed2 = false;
                    return 3;
                }

                if (cursor.Position == cursorPos[1])
                {
                    pressed = false;
                    pressed2 = false;
                    return 1; // Options
                }

                if (cursor.Position == cursorPos[2])
                {
                    // If the main pad's release triggered the selection it takes priority and
                    // gives 4; a release only from the second pad gives 5.
                    if (pressed == true && GamePad.GetState(mainPlayer).Buttons.A == ButtonState.Released)
                    {
                        pressed = false;
                        pressed2 = false;
                        return 4;
                    }

                    pressed = false;
                    pressed2 = false;
                    return 5;
                }

                if (cursor.Position == cursorPos[3])
                {
                    pressed = false;
                    pressed2 = false;
                    return 2;
                }
            }
            // If the cursor is at none of the spots, for example before Update first places it,
            // the latches stay set and 0 is returned.
            return 0;
        }

        public void setMainPlayer(PlayerIndex mainPlayer, bool isSinglePlayer)
        {
            this.mainPlayer = mainPlayer;

            // In single-player, the second pad becomes Four when the main pad is One, and One
            // otherwise, so another connected pad can still steer the menu. Outside single-player,
            // secondPlayer is left for setSecondPlayer.
            if (isSinglePlayer)
            {
                if (mainPlayer == PlayerIndex.One)
                {
                    secondPlayer = PlayerIndex.Four;
                }
                else
                {
                    secondPlayer = PlayerIndex.One;
                }
            }
        }

        public void setSecondPlayer(PlayerIndex secondPlayer)
        {
            this.secondPlayer = secondPlayer;
        }
    }
}
