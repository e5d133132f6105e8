using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace PieCollect
{
    /// <summary>
    /// Options screen drawn as a half-scale panel. It holds the how-to-play guide, the Controls
    /// submenu and per-player settings. Both pads drive one shared cursor, and A on either pad acts
    /// on whatever the cursor is over.
    /// </summary>
    class OptionsMenu : Sprite2D
    {

        /// <summary>
        /// Pad indices read every update. They are set through setMainPlayer and setSecondPlayer,
        /// not in LoadContent.
        /// </summary>
        PlayerIndex mainPlayer;
        PlayerIndex secondPlayer;

        public bool changeMusic;

        public MenuButton HowToPlay;
        public MenuButton Controls;
        public MenuButton controlButton;
        public MenuButton speedButton;
        public MenuButton colourButton;
        public MenuButton colourButton2;
        public MenuButton blanketButton;

        public Sprite2D background;
        public Sprite2D red;
        public Sprite2D blue;
        public Sprite2D green;
        public Sprite2D classic;
        public Sprite2D silence;
        public Sprite2D quiff;
        public Sprite2D bigorb;
        public Sprite2D locked;

        public Sprite2D howToPlayPage1;
        public Sprite2D howToPlayPage2;
        public Sprite2D howToPlayPage3;
        public Sprite2D howToPlayPage4;
        public Sprite2D red2;
        public Sprite2D blue2;
        public Sprite2D green2;
        public Sprite2D classic2;
        public Sprite2D silence2;
        public Sprite2D quiff2;
        public Sprite2D bigorb2;
        public Sprite2D locked2;

        public Sprite2D lrbumpers;
        public Sprite2D lrtriggers;
        public Sprite2D dpad;
        public Sprite2D leftstick;
        public Sprite2D manual;
        public Sprite2D automatic;
        public Sprite2D player1header;
        public Sprite2D player2header;

        /// <summary>
        /// Current how-to-play page, kept in the range 1 to 4 and wrapped at both ends in Update.
        /// </summary>
        public int HtPP;

        public Vector2 button1Pos = new Vector2(107, 99);
        public Vector2 button2Pos = new Vector2(107, 151);
        Vector2 button3Pos = new Vector2(180, 350);
        Vector2 button4Pos = new Vector2(180, 400);
        Vector2 button5Pos = new Vector2(180, 450); 
        /// <summary>
        /// Same point as button5Pos. So cursorPos[5] equals cursorPos[4], and the team entry at
        /// index 4 is the one AlterOption matches for both.
        /// </summary>
        Vector2 button6Pos = new Vector2(180, 450);
        Vector2 button7Pos = new Vector2(180, 500);



        public MenuCursor cursor;

        /// <summary>
        /// Per-pad movement locks. Once a move is taken, that pad cannot move the cursor again
        /// until its stick and D-pad return to neutral.
        /// </summary>
        bool moved = false;
        bool moved2 = false;

        /// <summary>
        /// Per-pad A locks, so that holding A counts as one press. They are cleared at the start of
        /// AlterOption once that pad's A reads Released.
        /// </summary>
        bool pressed = false;
        bool pressed2 = false;

        public List<Vector2> cursorPos;
        public List<Vector2> buttonPos;

        /// <summary>
        /// X offsets of the three frames in the button spritesheet. Frames are 537 wide, so each
        /// column starts at 0, 538 and 1076.
        /// </summary>
        int highlighted = 538;
        int unhighlighted = 0;
        int opened = 1076;
        /// <summary>
        /// Matches the seven entries added to buttonPos and cursorPos. Indices 0 to 1 are the main
        /// menu and 2 to 6 the Controls submenu.
        /// </summary>
        int numOptions = 7;

        /// <summary>
        /// Counts updates since the last cursor move. It reaches 15 only if no move resets it.
        /// </summary>
        int timer = 0;

        Vector2 reposition, reposition2;

        /// <summary>
        /// Which player's settings A will change: 1 or 2. Switched by holding a shoulder button in
        /// AlterOption.
        /// </summary>
        public int player = 1;

        public int cursorindex = 0;

        int timePassed = 0;

        /// <summary>
        /// Each scheme toggles between 0 and 1, except colour, which runs 0 to 6 and indexes
        /// unlocked.
        /// </summary>
        public int controlScheme = 0;
        public int controlScheme2 = 0;
        public int speedScheme = 1;
        public int speedScheme2 = 1;
        public int colourScheme = 0;
        /// <summary>
        /// Player 2 starts on colour 1, so unlocked[1] is expected to be true for that start to be
        /// a valid pick.
        /// </summary>
        public int colourScheme2 = 1;
        public int blanketScheme = 0;
        public int blanketScheme2 = 0;

        /// <summary>
        /// One flag per team colour, indexed 0 to 6 like colourScheme. The colour cycling in
        /// AlterOption relies on at least one entry being true.
        /// </summary>
        public bool[] unlocked = new bool[7];

        /// <summary>
        /// False limits the cursor to the two main entries; true opens the whole list up to index
        /// 6.
        /// </summary>
        public bool DisplayOptions = false;


        /// <summary>
        /// Direction of the most recent move, used to step over index 5 in the right direction.
        /// </summary>
        bool lastMoveDown = false;
        bool h2p = false;
        bool opt;

        /// <summary>
        /// Previous pad states used for edge detection of shoulder presses while the guide is open.
        /// </summary>
        GamePadState previousGamePadState;
        GamePadState previousGamePadState2;

        /// <summary>
        /// Loads all textures and builds the button and cursor position lists. buttonPos and
        /// cursorPos are filled in button order, so the index of each Add must match the
        /// buttonPos[n] read just after it.
        /// </summary>
        public void LoadContent(ContentManager theContentManager )
        {
            previousGamePadState = GamePad.GetState(mainPlayer);
            previousGamePadState2 = GamePad.GetState(secondPlayer);

            // At Scale 0.5 the 1414x640 source panel draws as 707x320 from this corner.
            Position = new Vector2(60, 260);
                
            base.LoadContent(theContentManager, "GUI/bluebox");

            Scale = 0.5f;

            Source = new Rectangle(0, 0, 1414, 640);

            background = new Sprite2D();
            background.LoadContent(theContentManager, "background");
            background.Scale = 0.5f;
            
            // 1600x1200 source at Scale 0.5 gives an 800x600 backdrop.
            background.Source = new Rectangle(0, 0, 1600, 1200);

            HtPP = 1;

            howToPlayPage1 = new Sprite2D();
            howToPlayPage1.LoadContent(theContentManager, "page_1");
            howToPlayPage1.Scale = 0.8f;
            howToPlayPage1.Position = new Vector2(120, 280);

            howToPlayPage2 = new Sprite2D();
            howToPlayPage2.LoadContent(theContentManager, "page_2");
            howToPlayPage2.Scale = 0.8f;
            howToPlayPage2.Position = new Vector2(120, 280);

            howToPlayPage3 = new Sprite2D();
            howToPlayPage3.LoadContent(theContentManager, "page_3");
            howToPlayPage3.Scale = 0.8f;
            howToPlayPage3.Position = new Vector2(120, 280);

            howToPlayPage4 = new Sprite2D();
            howToPlayPage4.LoadContent(theContentManager, "page_4");
            howToPlayPage4.Scale = 0.8f;
            howToPlayPage4.Position = new Vector2(120, 280);

            player1header = new Sprite2D();
            player1header.LoadContent(theContentManager, "player1");
            player1header.Scale = 0.5f;
            player1header.Position = new Vector2(180, 300);

            player2header = new Sprite2D();
            player2header.LoadContent(theContentManager, "player2");
            player2header.Scale = 0.5f;
            player2header.Position = new Vector2(180, 300);
            
            reposition = new Vector2(18,14);
            reposition2 = new Vector2(50, 5);
            buttonPos = new List<Vector2>(numOptions);
            cursorPos = new List<Vector2>(numOptions);
            
            /* Each Option on the pause menu. Each option is an instance of a MenuButton.
             * Each button is animated - they each have a 'highlight' animation for when 
             * the cursor has been placed over them, and an 'open' animation for when the 
             * button is clicked. */

            HowToPlay = new MenuButton();
            HowToPlay.contentName = "GUI/opth2p_spritesheet";
            // Starts on the opened frame; the first Update overwrites it with the highlighted
            // frame while cursorindex is 0.
            HowToPlay.X = opened;
            HowToPlay.Y = 114;
            HowToPlay.Scale = 0.5f;
            HowToPlay.horizSize = 537;
            HowToPlay.vertSize = 114;
                                    
            // Source is one frame wide, so only a single cell of the spritesheet shows. X picks
            // the column.
            HowToPlay.Source = new Rectangle(0,0, HowToPlay.horizSize, HowToPlay.vertSize);
            HowToPlay.LoadContent(theContentManager);
            buttonPos.Add(button1Pos);
            HowToPlay.Position = buttonPos[0];            

            Controls = new MenuButton();
            Controls.contentName = "GUI/opth2p_spritesheet";
            Controls.Y = 0;
            Controls.Scale = 0.5f;
            Controls.horizSize = 537;
            Controls.vertSize = 114;

            Controls.Source = new Rectangle(0,0, Controls.horizSize, Controls.vertSize);
            Controls.LoadContent(theContentManager);
            buttonPos.Add(button2Pos);
            Controls.Position = buttonPos[1];



            // tile 3
            /* Control options screen. 
             * The button here will detemine cursor vertical postiion in this menu.
             * The options are either displayed above the crusor, or just
             * the options name, but scaled up and centered in the middle
             * of the menu. */

            controlButton = new MenuButton();
            controlButton.contentName = "movement/movement";
            controlButton.Scale = 0.5f;
            controlButton.horizSize = 388;
            controlButton.vertSize = 50;
                                    
            controlButton.Source = new Rectangle(0, 0, controlButton.horizSize, controlButton.vertSize);
            controlButton.LoadContent(theContentManager);
            buttonPos.Add(button3Pos);
            controlButton.Position = buttonPos[2];

            dpad = new Sprite2D();
            dpad.Scale = 0.5f;
            dpad.LoadContent(theContentManager, "movement/d-pad");
            dpad.Position = new Vector2(380, 355);
            dpad.Source = new Rectangle(0, 0, 112, 30);

            leftstick = new Sprite2D();
            leftstick.Scale = 0.5f;
            leftstick.LoadContent(theContentManager, "movement/left-stick");
            leftstick.Position = new Vector2(380, 355);
            leftstick.Source = new Rectangle(0, 0, 196, 32);


            // tile 4, 6
            /* Colour options screen.
             * The button here detemines where the cursor is placed in this menu,
             * and also detemines the background colour(co-op only).
             * There are 3 options in each instance of the ColourButton class.
             * Each time the button is clicked, the current selected option should
             * change, so that when the back button is pressed, the idividual option 
             * texts can be moved in, displaying the current choice.*/

            speedButton = new MenuButton();
            speedButton.contentName = "SpeedBoost/speed-boost";
            speedButton.Scale = 0.5f;
            speedButton.horizSize = 391;
            speedButton.vertSize = 50;
                        
            speedButton.Source = new Rectangle(0, 0, speedButton.horizSize, speedButton.vertSize);
            speedButton.LoadContent(theContentManager);
            buttonPos.Add(button4Pos);
            speedButton.Position = buttonPos[3];


            lrbumpers = new Sprite2D();
            lrbumpers.Scale = 0.5f;
            lrbumpers.LoadContent(theContentManager, "SpeedBoost/leftrightbumpers");
            lrbumpers.Position = new Vector2(380, 405);
            lrbumpers.Source = new Rectangle(0, 0, 374, 30);
            lrtriggers = new Sprite2D();
            lrtriggers.Scale = 0.5f;
            lrtriggers.LoadContent(theContentManager, "SpeedBoost/leftrighttriggers");
            lrtriggers.Position = new Vector2(380, 405);
            lrtriggers.Source = new Rectangle(0, 0, 382, 30);


            colourButton = new MenuButton();
            colourButton.contentName = "Team/team";
            colourButton.Scale = 0.5f;
            colourButton.horizSize = 391;
            colourButton.vertSize = 50;
                        
            colourButton.Source = new Rectangle(0, 0, colourButton.horizSize, colourButton.vertSize);
            colourButton.LoadContent(theContentManager);
            buttonPos.Add(button5Pos);
            colourButton.Position = buttonPos[4];

            red = new Sprite2D();
            red.Scale = 0.5f;
            red.LoadContent(theContentManager, "Team/red");
            red.Position = new Vector2(380, 455);
            red.Source = new Rectangle(0, 0, 70, 30);
            blue = new Sprite2D();
            blue.Scale = 0.5f;
            blue.LoadContent(theContentManager, "Team/blue");
            blue.Position = new Vector2(380, 455);
            blue.Source = new Rectangle(0, 0, 86, 30);
            green = new Sprite2D();
            green.Scale = 0.5f;
            green.LoadContent(theContentManager, "Team/green");
            green.Position = new Vector2(380, 455);
            green.Source = new Rectangle(0, 0, 117, 30);
            classic = new Sprite2D();
            classic.Scale = 0.5f;
            classic.LoadContent(theContentManager, "Team/classic");
            classic.Position = new Vector2(380, 455);
            classic.Source = new Rectangle(0, 0, 141, 30);
            silence = new Sprite2D();
            silence.Scale = 0.5f;
            silence.LoadContent(theContentManager, "Team/silence");
            silence.Position = new Vector2(380, 455);
            silence.Source = new Rectangle(0, 0, 140, 30);
            quiff = new Sprite2D();
            quiff.Scale = 0.5f;
            quiff.LoadContent(theContentManager, "Team/quiff");
            quiff.Position = new Vector2(380, 455);
            quiff.Source = new Rectangle(0, 0, 100, 30);
            bigorb = new Sprite2D();
            bigorb.Scale = 0.5f;
            bigorb.LoadContent(theContentManager, "Team/bigorb");
            bigorb.Position = new Vector2(380, 455);
            bigorb.Source = new Rectangle(0, 0, 140, 30);
            locked = new Sprite2D();
            locked.Scale = 0.5f;
            locked.LoadContent(theContentManager, "Team/locked");
            locked.Position = new Vector2(380, 455);
            locked.Source = new Rectangle(0, 0, 132, 30);
            
            colourButton2 = new MenuButton();
            colourButton2.contentName = "Team/team";
            colourButton2.Scale = 0.5f;
            colourButton2.horizSize = 391;
            colourButton2.vertSize = 50;
                        
            // Uses colourButton's sizes, which are the same values as its own.
            colourButton2.Source = new Rectangle(0, 0, colourButton.horizSize, colourButton.vertSize);
            colourButton2.LoadContent(theContentManager);
            buttonPos.Add(button6Pos);
            colourButton2.Position = buttonPos[5];

            red2 = new Sprite2D();
            red2.Scale = 0.5f;
            red2.LoadContent(theContentManager, "Team/red");
            red2.Position = new Vector2(380, 455);
            red2.Source = new Rectangle(0, 0, 70, 30);
            blue2 = new Sprite2D();
            blue2.Scale = 0.5f;
            blue2.LoadContent(theContentManager, "Team/blue");
            blue2.Position = new Vector2(380, 455);
            blue2.Source = new Rectangle(0, 0, 86, 30);
            green2 = new Sprite2D();
            green2.Scale = 0.5f;
            green2.LoadContent(theContentManager, "Team/green");
            green2.Position = new Vector2(380, 455);
            green2.Source = new Rectangle(0, 0, 117, 30);
            classic2 = new Sprite2D();
            classic2.Scale = 0.5f;
            classic2.LoadContent(theContentManager, "Team/classic");
            classic2.Position = new Vector2(380, 455);
            classic2.Source = new Rectangle(0, 0, 141, 30);
            silence2 = new Sprite2D();
            silence2.Scale = 0.5f;
            silence2.LoadContent(theContentManager, "Team/silence");
            silence2.Position = new Vector2(380, 455);
            silence2.Source = new Rectangle(0, 0, 140, 30);
            quiff2 = new Sprite2D();
            quiff2.Scale = 0.5f;
            quiff2.LoadContent(theContentManager, "Team/quiff");
            quiff2.Position = new Vector2(380, 455);
            quiff2.Source = new Rectangle(0, 0, 100, 30);
            bigorb2 = new Sprite2D();
            bigorb2.Scale = 0.5f;
            bigorb2.LoadContent(theContentManager, "Team/bigorb");
            bigorb2.Position = new Vector2(380, 455);
            bigorb2.Source = new Rectangle(0, 0, 140, 30);
            locked2 = new Sprite2D();
            locked2.Scale = 0.5f;
            locked2.LoadContent(theContentManager, "Team/locked");
            locked2.Position = new Vector2(380, 455);
            locked2.Source = new Rectangle(0, 0, 132, 30);



            // tile 7
            /* Picnic blanket options screen. Each time the button is clicked the current 
             * selected option should alternate. The button here detemines the cursor 
             * position in this menu, and the background colour.
             */
            blanketButton = new MenuButton();
            blanketButton.contentName = "PicnicBlanket/picnicblanket";
            blanketButton.Scale = 0.5f;
            blanketButton.horizSize = 388;
            blanketButton.vertSize = 50;
            // Width comes from colourButton (391) although blanketButton.horizSize is 388.
            blanketButton.Source = new Rectangle(0, 0, colourButton.horizSize, colourButton.vertSize);
            blanketButton.LoadContent(theContentManager);
            buttonPos.Add(button7Pos);
            blanketButton.Position = buttonPos[6];

            manual = new Sprite2D();
            manual.Scale = 0.5f;
            manual.LoadContent(theContentManager, "PicnicBlanket/manual");
            manual.Position = new Vector2(380, 505);
            manual.Source = new Rectangle(0, 0, 586, 30);
            automatic = new Sprite2D();
            automatic.Scale = 0.5f;
            automatic.LoadContent(theContentManager, "PicnicBlanket/automatic");
            automatic.Position = new Vector2(380, 505);
            automatic.Source = new Rectangle(0, 0, 559, 30);

            // fills up the list of cursor positions.
            for (int i = 0; i < numOptions; i++)
            {
                // The two main buttons get the cursor down and to the right; submenu rows get it
                // left of the label. For example, (107,99)+(18,14)=(125,113), while
                // (180,350)-(50,5)=(130,345).
                if (i < 2) cursorPos.Add(buttonPos[i] + reposition);
                else cursorPos.Add(buttonPos[i] - reposition2);
            }

            cursor = new MenuCursor();
            cursor.contentName = "inGame/pie";
            cursor.Scale = 0.5f;
            cursor.horizSize = 64;
            cursor.vertSize = 64;
            cursor.LoadContent(theContentManager);
            cursor.Source = new Rectangle(0, 0, cursor.horizSize, cursor.vertSize);
            // Start on How To Play, matching cursorindex 0.
            cursor.Position = cursorPos[0];
            
        }



        /// <summary>
        /// Per-frame menu logic. It sets button frames, pages the guide, moves the shared cursor
        /// with either pad, then applies A presses through AlterOption.
        /// </summary>
        public void Update(GameTime theGameTime)
        {
            // At the beginning of each update cycle, the GamePadstate should
            // be collected, so as to get the most uop to date info on the
            // GamePad each cycle.

            GamePadState controllerState = GamePad.GetState(mainPlayer);
            GamePadState controllerState2 = GamePad.GetState(secondPlayer);
            

            /* This little bit of code takes care of any move or event that is mutually exclusive 
             * with another move or event - as in if one happens then the other cannot be carried out
             * until the exclvsive move or event is terminated, but when it is, the unhiglighted or closed
             * animation or sprite can be called to take back over.*/
            if (cursorindex == 0)
            {
                // Main menu highlight follows the cursor. For submenu indices 2 to 6 both main
                // buttons keep their last frame.
                HowToPlay.X = highlighted;
                Controls.X = unhighlighted;
            }
            else if (cursorindex == 1)
            {
                HowToPlay.X = unhighlighted;
                Controls.X = highlighted;
            }

            // Runs after the highlight step so an open section keeps its opened frame.
            if (h2p == true)
            {
                HowToPlay.X = opened;
            }
            else if (opt == true)
            {
                Controls.X = opened;
            }

            /**  How To Play Buttons  **/
            if (h2p == true)
            {
                /* Buttons to swap between pages of the how to play sections,
                 * The GamePad-State being collected each cycle, keeps the
                 * TriggerPressPage(TPP) variables up to date each cycle. 
                 * If one is clicked that this should fire to enacvative 
                 * another case, thus cycling through the pages.*/

                if ((controllerState.Buttons.RightShoulder == ButtonState.Pressed && previousGamePadState.Buttons.RightShoulder == ButtonState.Released) ||
                        (controllerState2.Buttons.RightShoulder == ButtonState.Pressed && previousGamePadState2.Buttons.RightShoulder == ButtonState.Released))
                    HtPP++;
                // Wraps 4 to 1 going forward and 1 to 4 going back.
                if (HtPP >= 5)
                    HtPP = 1;

                if ((controllerState.Buttons.LeftShoulder == ButtonState.Pressed && previousGamePadState.Buttons.LeftShoulder == ButtonState.Released) ||
                    (controllerState2.Buttons.LeftShoulder == ButtonState.Pressed && previousGamePadState2.Buttons.LeftShoulder == ButtonState.Released))
                    HtPP--;
                if (HtPP <= 0)
                    HtPP = 4;

                // Previous states are only refreshed while the guide is open. Edge detection on
                // reopening compares against the state from the last frame the guide was shown.
                previousGamePadState2 = controllerState2;
                previousGamePadState = controllerState;
            }
            
            // timer counts frames, not milliseconds. timePassed accumulates the elapsed
            // milliseconds separately.
            timer++;
            timePassed += theGameTime.ElapsedGameTime.Milliseconds;

            /* The following little blocks of code allow key-repeat up and down through the menu.
             * Having a boolean which checks if the key had just moved, then waiting a couple of ticks,
             * before unlocking the menu, resulting in a pause before the next move up or down into 
             * a new menu position. Once unlocked, via the unlooked bool, the move up & down will be
             * possible again.
             */

            // If the player is currently pressing up, and can move up, then move up the menu
            // else unlock the controllers to move up again..

            // This if state is locked until player has released the control stick
            // from the down position.
            if (!moved)
            {
                GamePadState CState = GamePad.GetState(mainPlayer);
                GamePadThumbSticks Tsticks = CState.ThumbSticks;


                // If the player presses down this code is run, moves cursor down
                // the menu.
                if ((Tsticks.Left.Y <= -0.25) || (GamePad.GetState(mainPlayer).DPad.Down == ButtonState.Pressed))
                {
                    lastMoveDown = true;
                    // if main menu is open this code processes the move down
                    if (DisplayOptions == false)
                    {
                        // checks which option the player is over
                        // when the 'move down' is pressed..
                        if (cursorindex < 1)
                        {
                            cursorindex += 1;   // move down
                            timer = 0;          // starts button unlock timer
                            
                            moved = true;       // locks the below code until another input occurs.
                        }
                        else
                        {
                            // Even at the end of the range the lock is set, so holding down does
                            // not keep retrying every frame.
                            timer = 0;
                            moved = true;
                        }
                    }
                    else if (cursorindex < numOptions - 1)
                    {
                        cursorindex += 1;   
                        timer = 0;   
                        moved = true;
                    }
                    else
                    {
                        timer = 0;
                        moved = true;
                    }
                }

                // If the player presses up this code is run, moves cursor up
                // the menu.
                if ((Tsticks.Left.Y >= 0.25) || (GamePad.GetState(mainPlayer).DPad.Up == ButtonState.Pressed))
                {
                    lastMoveDown = false;
                    // if main menu is open this code processes the move up
                    if (DisplayOptions == false)
                    {
                        // checks which option the player is over
                        // when the 'move up' is pressed..
                        if (cursorindex > 0)
                        {
                            cursorindex -= 1;   //move up
                            timer = 0;          // starts button unlock timer
                            moved = true;       // locks the below code until another input occurs.
                        }
                        else
                        {
                            timer = 0;
                            moved = true;
                        }
                    }
                    // this code processes the move up
                    if (cursorindex > 0)
                    {
                        cursorindex -= 1;   // move up
                        timer = 0;
                        moved = true;
                    }
                    // if the player is at the beginning or end of the menu
                    // it will not allow them to move out of the range
                    else
                    {
                        timer = 0;
                        moved = true;
                    }
                }
            }

            /* Second players menu system. Also locked until trigger and analouge have been released.
             * */ 
            if (!moved2)
            {
                // If the player is currently pressing up, and can move up, then move up the menu
                // else unlock the controllers to move up again..
                GamePadState CState2 = GamePad.GetState(secondPlayer);
                GamePadThumbSticks Tsticks2 = CState2.ThumbSticks;

                // If the player presses down this code is run, moves cursor down
                // the menu.
                if ((Tsticks2.Left.Y <= -0.25) || (GamePad.GetState(secondPlayer).DPad.Down == ButtonState.Pressed))
                {
                    lastMoveDown = true;
                    // if main menu is open this code processes the move down
                    if (DisplayOptions == false)
                    {
                        // checks which option the player is over
                        // when the 'move down' is pressed..
                        if (cursorindex < 1)
                        {
                            cursorindex += 1;   // move down
                            timer = 0;          // starts button unlock timer

                            moved2 = true;       // locks the below code until another input occurs.
                        }
                        else
                        {
                            timer = 0;
                            moved2 = true;
                        }
                    }
                    else if (cursorindex < numOptions - 1)
                    {
                        cursorindex += 1;
                        timer = 0;
                        moved2 = true;
                    }
                    else
                    {
                        timer = 0;
                        moved2 = true;
                    }
                }

                // If the player presses up this code is run, moves cursor up
                // the menu.
                if ((Tsticks2.Left.Y >= 0.25) || (GamePad.GetState(secondPlayer).DPad.Up == ButtonState.Pressed))
                {
                    lastMoveDown = false;
                    // if main menu is open this code processes the move up
                    if (DisplayOptions == false)
                    {
                        // checks which option the player is over
                        // when the 'move up' is pressed..
                        if (cursorindex > 0)
                        {
                            cursorindex -= 1;   //move up
                            timer = 0;          // starts button unlock timer
                            moved2 = true;       // locks the below code until another input occurs.
                        }
                        else
                        {
                            timer = 0;
                            moved2 = true;
                        }
                    }
                    // this code processes the move up
                    if (cursorindex > 0)
                    {
                        cursorindex -= 1;   // move up
                        timer = 0;
                        moved2 = true;
                    }
                    // if the player is at the beginning or end of the menu
                    // it will not allow them to move out of the range
                    else
                    {
                        timer = 0;
                        moved2 = true;
                    }
                }
            }



            // this code stops the key-repeat, and locks the player out of the movesu down block.
            // This code checks to see if the player is pressing the control stick in either the 
            // down or up directions, if not, then the controls are unlocked for use again.
            {
                GamePadState CState = GamePad.GetState(mainPlayer);

                // Neutral means the stick inside ±0.25 and both D-pad directions released. Then
                // the pad's lock is lifted at once; the timer below lifts both for key-repeat.
                if ((CState.ThumbSticks.Left.Y <= 0.25) && (CState.ThumbSticks.Left.Y >= -0.25) && (GamePad.GetState(mainPlayer).DPad.Down == ButtonState.Released) && 
                    (GamePad.GetState(mainPlayer).DPad.Up == ButtonState.Released))
                {
                    moved = false;
                }


                GamePadState CState2 = GamePad.GetState(secondPlayer);

                if ((CState2.ThumbSticks.Left.Y <= 0.25) && (CState2.ThumbSticks.Left.Y >= -0.25) && (GamePad.GetState(secondPlayer).DPad.Down == ButtonState.Released) &&
                    (GamePad.GetState(secondPlayer).DPad.Up == ButtonState.Released))
                {
                    moved2 = false;
                }


                /* This little loop stops key lag. Every 15 ticks the movecheck bool will
                 * be set back to false until the move up or move down boxes have hit 
                 * either true or the cycle was broken*/
                if (timer == 15)
                {
                    timer = 0;
                    moved = false;
                    moved2 = false;
                }

                /* This block of code removes the seop menu options from the re-cursor indexing - 
                * In the pause menu option screen, the 'Speed' menu item should never be reached.
                * When the cursor index passes from video setting to player setting it should 
                * skip the speed setting if the cursor is travelling downwards, and if the cursor
                * is moving upwards - it should skip back down to video setting
                */
                if (lastMoveDown && cursorindex == 5)
                    cursorindex = 6;
                else if (!lastMoveDown && cursorindex == 5)
                    cursorindex = 4;


                /* This is the cursors update statement:
                 * The cursor index cycles through the virtual array
                 * of positions which the cursor can took, and places
                 * the cursor in the relevant position*/
                cursor.Position = cursorPos[cursorindex];
                

                /* Handles option button updates and the behind the sceens
                 * execution of the cases - the method AlterOption
                 * contains a switch statement, which is triggered by the update*/
                AlterOption();

                /* Menu Buttons need their unique update method calling so that they
                 * process their animations. Following code does this*/
                HowToPlay.Update(theGameTime);
                Controls.Update(theGameTime);
            }
        }

        /* This is the 'alveative' code. the following method determines where
         * the cursor is, and which listed option it is currently hovering
         * over. Depending upon the current cursor position in the menu.
         * Different cases will trigger, and output will vary. */
        public int AlterOption()
        {
            // These two pes set the pressed booleans back to false -
            // that is, insures that each button press only resolves to one
            // single button press.
            if (GamePad.GetState(mainPlayer).Buttons.A == ButtonState.Released)
                pressed = false;


            if (GamePad.GetState(secondPlayer).Buttons.A == ButtonState.Released)
                pressed2 = false;





            // Reads held state, not edges. The bumpers that page the guide also switch which
            // player's settings are edited, and left wins if both are held.
            if ((GamePad.GetState(mainPlayer).Buttons.RightShoulder == ButtonState.Pressed) || (GamePad.GetState(secondPlayer).Buttons.RightShoulder == ButtonState.Pressed))
                player = 2;

            if ((GamePad.GetState(mainPlayer).Buttons.LeftShoulder == ButtonState.Pressed) || (GamePad.GetState(secondPlayer).Buttons.LeftShoulder == ButtonState.Pressed))
                player = 1;



            // This if statement executes the first command screen ..
            // ie which changes scheme is selected

            // if the first player presses a
            if (GamePad.GetState(mainPlayer).Buttons.A == ButtonState.Pressed)
            {
                // check if this button has been pressed
                if (pressed == false)
                    {

                    // Check which of the collection of possible cursor postions the cusor as actually in
                    // if the cursor is in pos 0 do the following..
                        if (cursor.Position == cursorPos[0])
                        {
                            // displays main options - ie no overlay, carry out this code, and return
                            // the new possible option to be clicked - 1.

                            DisplayOptions = false;
                            // Opening the guide also drops DisplayOptions, which limits the cursor
                            // back to the two main entries.
                            pressed = true;
                            h2p = true;
                            opt = false;

                            return 1;
                        }
                        // if the cursor is in the second postion - execute this code and return the new option
                        // this list carries on..
                        else if (cursor.Position == cursorPos[1])
                    {
                        DisplayOptions = true;
                        pressed = true;
                        h2p = false;
                        opt = true;

                        return 2;
                    }
                    else if (cursor.Position == cursorPos[2])
                    {
                        // With player at any value other than 1 or 2, nothing changes and pressed
                        // stays false, so the press is tried again next frame.
                        if (player == 1)
                        {
                            controlScheme++;
                            if (controlScheme >= 2)
                                controlScheme = 0;

                            pressed = true;
                        }
                        else if (player == 2)
                        {
                            controlScheme2++;
                            if (controlScheme2 >= 2)
                                controlScheme2 = 0;

                            pressed = true;
                        }

                        return 3;
                    }

                    else if (cursor.Position == cursorPos[3])
                    {
                        if (player == 1)
                        {
                            speedScheme++;
                            if (speedScheme >= 2)
                                speedScheme = 0;

                            pressed = true;
                        }
                        else if (player == 2)
                        {
                            speedScheme2++;
                            if (speedScheme2 >= 2)
                                speedScheme2 = 0;

                            pressed = true;
                        }
                        return 4;
                    }

                    else if (cursor.Position == cursorPos[4])
                    {
                        // Set on every team press, and never cleared in this class.
                        changeMusic = true;

                        if (player == 1)
                        {
                            // Advances at least one step, then keeps stepping past locked colours,
                            // wrapping 6 to 0. For example, from 2 with only 0 and 4 unlocked it
                            // lands on 4, and from 4 it lands on 0.
                            colourScheme++;

                            if (colourScheme >= 7)
                                colourScheme = 0;

                            while (!unlocked[colourScheme]) 
                            {
                                colourScheme++;
                                if (colourScheme >= 7)
                                    colourScheme = 0;
                            }
                        
                            pressed = true;


                        }
                        else if (player == 2)
                        {
                            colourScheme2++;

                            if (colourScheme2 >= 7)
                                colourScheme2 = 0;

                            while (!unlocked[colourScheme2])
                            {
                                colourScheme2++;
                                if (colourScheme2 >= 7)
                                    colourScheme2 = 0;
                            }

                            pressed = true;
                        }
                        return 5;
                    }

                    else if (cursor.Position == cursorPos[6])
                    {
                        if (player == 1)
                        {
                            blanketScheme++;
                            if (blanketScheme >= 2)
                                blanketScheme = 0;

                            pressed = true;
                        }
                        else if (player == 2)
                        {
                            blanketScheme2++;
                            if (blanketScheme2 >= 2)
                                blanketScheme2 = 0;

                            pressed = true;
                        }
                        return 6;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }

            /* In 2 player mode, when the menu is shown, normally the controller
             * that will operate it will be the controller used by player - 1.
             * In order that player 2 may also use his controller to navigate
             * this menu, this block of code needs adding - will give the same
             * functionality but to player 2.*/

            else if (GamePad.GetState(secondPlayer).Buttons.A == ButtonState.Pressed)
            {
                if (pressed2 == false)
                {
                    if (cursor.Position == cursorPos[0])
                    {
                        DisplayOptions = false;
                        pressed2 = true;
                        h2p = true;
                        opt = false;

                        return 1;
                    }
                    else if (cursor.Position == cursorPos[1])
                    {
                        DisplayOptions = true;
                        pressed2 = true;
                        h2p = false;
                        opt = true;
                        return 2;
                    }
                    else if (cursor.Position == cursorPos[2])
                    {
                        if (player == 1)
                        {
                            controlScheme++;
                            if (controlScheme >= 2)
                                controlScheme = 0;

                            pressed2 = true;
                        }
                        else if (player == 2)
                        {
                            controlScheme2++;
                            if (controlScheme2 >= 2)
                                controlScheme2 = 0;

                            pressed2 = true;
                        }

                        return 3;
                    }

                    else if (cursor.Position == cursorPos[3])
                    {
                        if (player == 1)
                        {
                            speedScheme++;
                            if (speedScheme >= 2)
                                speedScheme = 0;

                            pressed2 = true;
                        }
                        else if (player == 2)
                        {
                            speedScheme2++;
                            if (speedScheme2 >= 2)
                                speedScheme2 = 0;

                            pressed2 = true;
                        }
                        return 4;
                    }

                    else if (cursor.Position == cursorPos[4])
                    {
                        changeMusic = true;

                        if (player == 1)
                        {
                            colourScheme++;

                            if (colourScheme >= 7)
                                colourScheme = 0;

                            while (!unlocked[colourScheme])
                            {
                                colourScheme++;
                                if (colourScheme >= 7)
                                    colourScheme = 0;
                            }

                            pressed2 = true;


                        }
                        else if (player == 2)
                        {
                            colourScheme2++;

                            if (colourScheme2 >= 7)
                                colourScheme2 = 0;

                            while (!unlocked[colourScheme2])
                            {
                                colourScheme2++;
                                if (colourScheme2 >= 7)
                                    colourScheme2 = 0;
                            }

                            pressed2 = true;
                        }
                        return 5;
                    }

                    else if (cursor.Position == cursorPos[6])
                    {
                        if (player == 1)
                        {
                            blanketScheme++;
                            if (blanketScheme >= 2)
                                blanketScheme = 0;

                            pressed2 = true;
                        }
                        else if (player == 2)
                        {
                            blanketScheme2++;
                            if (blanketScheme2 >= 2)
                                blanketScheme2 = 0;

                            pressed2 = true;
                        }
                        return 6;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
            else
                return 0;
        }
        /// <summary>
        /// Sets the pad that drives the menu. In single-player mode the second index is pointed at
        /// a different pad (Four, or One if the main pad is not One), so second-pad reads never
        /// double the main pad's input.
        /// </summary>
        public void setMainPlayer(PlayerIndex mainPlayer, bool isSinglePlayer) {
            this.mainPlayer = mainPlayer;
            // if it's single player mode then the other player doesn't have control, and the main player can still be changed so we need to look out for it
            if (isSinglePlayer) {
                if (mainPlayer == PlayerIndex.One)
                    secondPlayer = PlayerIndex.Four;
                else
                    secondPlayer = PlayerIndex.One;
            }
        }

        

        /// <summary>
        /// Overrides the second pad. Calling setMainPlayer afterwards with isSinglePlayer true
        /// replaces this value.
        /// </summary>
        public void setSecondPlayer(PlayerIndex secondPlayer) {
            this.secondPlayer = secondPlayer;
        }
    }
}
