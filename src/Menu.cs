/*
 * Builds a main menu screen: a background, seven entries laid out on a downward diagonal, and a
 * pie-shaped cursor that the main player's gamepad moves between them. LoadContent must run before
 * Update, because Update reads the cursorPos list and the cursor it creates. Each Update moves a
 * cursor index with the left stick or D-pad. A moved flag debounces this, and it clears when the
 * input returns to centre or after 15 updates. The cursor is then placed at that index's spot and
 * nextState is called. nextState reads the pad, shares padOne and oldPadOne with Update, and turns
 * a fresh A press into a numbered choice, setting gametype for the two start entries.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PieCollect
{
    class Menu : Sprite2D
    {
        public GamePadState padOne;
        public GamePadState oldPadOne;
        /// <summary>
        /// The grey variants are given the same slots as startmulti and leaderboard, and
        /// unlockables shares slot 5 with fullgame.
        /// </summary>
        public MenuButton start, startmulti, options, credits, leaderboard, fullgame, exit, unlockables, startmultigrey, leaderboardgrey;
        PlayerIndex mainPlayer;

        /// <summary>
        /// Anchor points for the entries, each further right and lower than the last; only the
        /// first seven are added to buttonPos.
        /// </summary>
        Vector2 button1Pos = new Vector2(314, 263);
        Vector2 button2Pos = new Vector2(347, 297);
        Vector2 button3Pos = new Vector2(377, 326);
        Vector2 button4Pos = new Vector2(407, 355);
        Vector2 button5Pos = new Vector2(433, 383);
        Vector2 button6Pos = new Vector2(461, 413);
        Vector2 button7Pos = new Vector2(490, 444);
        Vector2 button8Pos = new Vector2(522, 476);
        /// <summary>
        /// Added to every button's anchor, and once more to the cursor's starting spot in
        /// LoadContent.
        /// </summary>
        Vector2 BtnPosMod = new Vector2(-50, -50);

        /// <summary>
        /// Counts Update calls since the last cursor step; the debounce releases only when it
        /// equals exactly 15.
        /// </summary>
        int timer;

        public MenuCursor cursor;
        /// <summary>
        /// True after a step, blocking further steps until the stick or D-pad is released or the
        /// timer reaches 15.
        /// </summary>
        bool moved = false;

        public List<Vector2> cursorPos, buttonPos;
        /// <summary>
        /// Subtracted from an entry's anchor to put the cursor 50 pixels left of and 5 pixels above
        /// the shifted entry.
        /// </summary>
        Vector2 reposition;

        int cursorindex = 0;

        /// <summary>
        /// Sets the list capacities and the number of cursor spots; LoadContent adds exactly this
        /// many anchors, at indices 0 to 6.
        /// </summary>
        int numOptions = 7;

        int timePassed;

        /// <summary>
        /// Set by nextState to 0 for the first entry and 1 for the second, alongside a return value
        /// of 1.
        /// </summary>
        public int gametype = 0;


        public void LoadContent(ContentManager theContentManager)
        {
            Position = new Vector2(0, 0);

            base.LoadContent(theContentManager, "MainMenu/menu_bg");
            Source = new Rectangle(0, 0, 800, 600);

            reposition = new Vector2(50, 5);


            // Each buttonPos entry is the anchor of one selectable slot, and cursorPos mirrors it
            // index for index.
            buttonPos = new List<Vector2>(numOptions);
            cursorPos = new List<Vector2>(numOptions);

            start = new MenuButton();
            start.contentName = "MainMenu/Start";
            start.horizSize = 201;
            start.vertSize = 21;
            start.Source = new Rectangle(
                0,
                0,
                start.horizSize,
                start.vertSize);
            start.LoadContent(theContentManager);

            buttonPos.Add(new Vector2(button1Pos.X, button1Pos.Y));
            start.Position = buttonPos[0] + BtnPosMod;

            startmulti = new MenuButton();
            startmulti.contentName = "MainMenu/StartMulti";
            startmulti.horizSize = 229;
            startmulti.vertSize = 18;
            startmulti.Source = new Rectangle(
                0,
                0,
                startmulti.horizSize,
                startmulti.vertSize);
            startmulti.LoadContent(theContentManager);

            buttonPos.Add(new Vector2(button2Pos.X, button2Pos.Y));
            startmulti.Position = buttonPos[1] + BtnPosMod;

            startmultigrey = new MenuButton();
            startmultigrey.contentName = "MainMenu/local_multi_grey";
            startmultigrey.horizSize = 229;
            startmultigrey.vertSize = 18;
            startmultigrey.Source = new Rectangle(
                0,
                0,
                startmultigrey.horizSize,
                startmultigrey.vertSize);
            startmultigrey.LoadContent(theContentManager);

            // Placed on slot 1 without adding a new anchor, so the buttonPos indices stay aligned
            // with the seven slots.
            startmultigrey.Position = buttonPos[1] + BtnPosMod;

            leaderboard = new MenuButton();
            leaderboard.contentName = "MainMenu/statistics";
            leaderboard.horizSize = 145;
            leaderboard.vertSize = 21;
            leaderboard.Source = new Rectangle(
                0,
                0,
                leaderboard.horizSize,
                leaderboard.vertSize);
            leaderboard.LoadContent(theContentManager);

            buttonPos.Add(new Vector2(button3Pos.X, button3Pos.Y));
            leaderboard.Position = buttonPos[2] + BtnPosMod;

            leaderboardgrey = new MenuButton();
            leaderboardgrey.contentName = "MainMenu/statistics_grey";
            leaderboardgrey.horizSize = 145;
            leaderboardgrey.vertSize = 21;
            leaderboardgrey.Source = new Rectangle(
                0,
                0,
                leaderboard.horizSize,
                leaderboard.vertSize);
            leaderboardgrey.LoadContent(theContentManager);
            leaderboardgrey.Position = buttonPos[2] + BtnPosMod;

            options = new MenuButton();
            options.contentName = "MainMenu/Options";
            options.horizSize = 96;
            options.vertSize = 19;
            options.Source = new Rectangle(
                0,
                0,
                options.horizSize,
                options.vertSize);
            options.LoadContent(theContentManager);

            buttonPos.Add(new Vector2(button4Pos.X, button4Pos.Y));
            options.Position = buttonPos[3] + BtnPosMod;

            credits = new MenuButton();
            credits.contentName = "MainMenu/Credits";
            credits.horizSize = 94;
            credits.vertSize = 19;
            credits.Source = new Rectangle(
                0,
                0,
                credits.horizSize,
                credits.vertSize);
            credits.LoadContent(theContentManager);

            buttonPos.Add(new Vector2(button5Pos.X, button5Pos.Y));
            credits.Position = buttonPos[4] + BtnPosMod;

            fullgame = new MenuButton();
            fullgame.contentName = "MainMenu/GetFull";
            fullgame.horizSize = 234;
            fullgame.vertSize = 19;
            fullgame.Source = new Rectangle(
                0,
                0,
                fullgame.horizSize,
                fullgame.vertSize);
            fullgame.LoadContent(theContentManager);

            buttonPos.Add(new Vector2(button6Pos.X, button6Pos.Y));
            fullgame.Position = buttonPos[5] + BtnPosMod;

            unlockables = new MenuButton();
            unlockables.contentName = "MainMenu/Unlockables";
            unlockables.horizSize = 162;
            unlockables.vertSize = 18;
            unlockables.Source = new Rectangle(
                0,
                0,
                unlockables.horizSize,
                unlockables.vertSize);
            unlockables.LoadContent(theContentManager);
            // Shares slot 5 with fullgame, so choosing that slot gives the same return value
            // whichever one is shown.
            unlockables.Position = buttonPos[5] + BtnPosMod;

            exit = new MenuButton();
            exit.contentName = "MainMenu/Exit";
            exit.horizSize = 232;
            exit.vertSize = 19;
            exit.Source = new Rectangle(
                0,
                0,
                exit.horizSize,
                exit.vertSize);
            exit.LoadContent(theContentManager);

            buttonPos.Add(new Vector2(button7Pos.X, button7Pos.Y));
            exit.Position = buttonPos[6] + BtnPosMod;


            // For slot 0: (314,263) minus (50,5) plus (-50,-50) gives (214,208).
            for (int i = 0; i < numOptions; i++)
            {
                cursorPos.Add(new Vector2(buttonPos[i].X, buttonPos[i].Y) - reposition + BtnPosMod);
            }

            cursor = new MenuCursor();
            cursor.contentName = "inGame/pie";
            cursor.horizSize = 64;
            cursor.vertSize = 64;
            cursor.LoadContent(theContentManager);
            cursor.Source = new Rectangle(
                0,
                0,
                cursor.horizSize,
                cursor.vertSize);
            // Offset a second time, so before the first Update the cursor matches no cursorPos
            // entry, and nextState returns 0 for it.
            cursor.Position = cursorPos[0] + BtnPosMod;
        }

        public void Update(GameTime theGameTime)
        {
            // nextState returns a choice on every call in its frame, so A still down from that
            // frame becomes the previous state here, and holding A does not choose again.
            if (padOne.Buttons.A == ButtonState.Pressed)
                oldPadOne = padOne;

            timer++;

            // Accumulated but not read anywhere in this class.
            timePassed += theGameTime.ElapsedGameTime.Milliseconds;

            if (!moved)
            {

                // A stick at -0.25 or below, or D-pad down, steps forward, and the last slot wraps
                // to 0.
                if (GamePad.GetState(mainPlayer).ThumbSticks.Left.Y <= -0.25f
                || GamePad.GetState(mainPlayer).DPad.Down == ButtonState.Pressed
                )
                {
                    if (cursorindex < numOptions - 1)
                    {
                        cursorindex++;
                        timer = 0;
                        moved = true;
                    }
                    else
                    {
                        cursorindex = 0;
                        timer = 0;
                        moved = true;

                    }

                    // In trial mode, slots 1 and 2 are skipped. Going down from 0, the index
                    // becomes 1, then 2, then 3. The skip loop cannot run past the end, because
                    // the wrap only lands on 0.
                    while (Guide.IsTrialMode && (cursorindex == 1 || cursorindex == 2))
                    {
                        cursorindex++;
                    }

                }

                // Mirrors the downward step: 0 wraps to numOptions - 1, which is 6.
                if (GamePad.GetState(mainPlayer).ThumbSticks.Left.Y >= 0.25f
                    || GamePad.GetState(mainPlayer).DPad.Up == ButtonState.Pressed
                    )
                {
                    if (cursorindex > 0)
                    {
                        cursorindex--;
                        timer = 0;
                        moved = true;
                    }
                    else
                    {
                        cursorindex = numOptions - 1;
                        timer = 0;
                        moved = true;
                    }

                    // Going up from 3 in trial mode, the index steps to 2, then 1, then 0. It
                    // cannot go below 0, because only indices 1 and 2 are skipped.
                    while (Guide.IsTrialMode && (cursorindex == 1 || cursorindex == 2))
                    {
                        cursorindex--;
                    }

                }
            }

            // Re-arms movement once the stick is inside the dead zone and neither D-pad direction
            // is held, so each push moves one slot.
            if (GamePad.GetState(mainPlayer).ThumbSticks.Left.Y <= 0.25f && GamePad.GetState(mainPlayer).ThumbSticks.Left.Y >= -0.25f
                        && GamePad.GetState(mainPlayer).DPad.Down == ButtonState.Released
                        && GamePad.GetState(mainPlayer).DPad.Up == ButtonState.Released)
            {
                moved = false;
            }

            // Held input repeats: after a step the timer restarts at 0, the 15th later Update
            // clears moved, and the next Update can step again.
            if (timer == 15)
            {
                moved = false;
            }

            // Copies the exact vector from cursorPos, which is what lets nextState's equality
            // tests match.
            cursor.Position = cursorPos[cursorindex];

            // The value returned here is discarded.
            nextState();

        }

        /// <summary>
        /// Returns 0 for no choice, 1 to start (with gametype set), 2 for slot 3, 3 for slot 4, 4
        /// for slot 2, 5 for slot 5 and 6 for slot 6. Only a press whose previous state was
        /// released counts, so a held A gives nothing.
        /// </summary>
        public int nextState()
        {
            padOne = GamePad.GetState(mainPlayer);

            if (padOne.Buttons.A == ButtonState.Pressed)
            {
                if (oldPadOne.Buttons.A == ButtonState.Released)
                {
                    // The slot is found by exact Vector2 comparison with each cursorPos entry, not
                    // by cursorindex.
                    if (cursor.Position == cursorPos[0])
                    {
                        gametype = 0;
                        return 1;

                    }
                    if (cursor.Position == cursorPos[1])
                    {
                        gametype = 1;
                        return 1;
                    }
                    if (cursor.Position == cursorPos[3])
                    {
                        return 2;
                    }
                    if (cursor.Position == cursorPos[4])
                    {
                        return 3;
                    }
                    if (cursor.Position == cursorPos[2])
                    {
                        return 4;
                    }
                    if (cursor.Position == cursorPos[5])
                    {
                        return 5;
                    }
                    if (cursor.Position == cursorPos[6])
                    {
                        return 6;
                    }
                    // Reached if the cursor sits on no slot, for example before Update has placed
                    // it; oldPadOne stays unchanged here.
                    return 0;
                }
            }
            // Records the state whenever no choice was made, so the next A press is seen against a
            // released button.
            oldPadOne = GamePad.GetState(mainPlayer);
            return 0;
        }

        /// <summary>
        /// Until this is called, mainPlayer keeps the enum's default, PlayerIndex.One.
        /// </summary>
        public void setMainPlayer(PlayerIndex mainPlayer)
        {
            this.mainPlayer = mainPlayer;
        }

    }
}
