// Scenarios run by Program in a process of their own, each printing what it observed as key=value
// lines. Pads are numbered from 0 (PlayerIndex.One).
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;

namespace PieCollect.Tests
{
    /// <summary>
    /// Each public method is a scenario that GameRun.Of names through nameof; it drives the running
    /// game through the Driver and leaves its findings with Report, while the private helpers chain
    /// the menu steps that get a scenario to the screen it needs.
    /// </summary>
    public static class Scenarios
    {
        // Menu entries, as the cursor steps down from Start Game.
        const int Multiplayer = 1, Statistics = 2, Options = 3, Credits = 4, FullGameOrUnlockables = 5, Exit = 6;

        /// <summary>
        /// The file the game reads and writes; the backslash in the last part makes Pie Collect
        /// Saves a folder on Windows, and every scenario that seeds a save overwrites this same
        /// file.
        /// </summary>
        static string SavePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PieCollect", "Pie Collect Saves\\save.txt");

        /// <summary>A save as the game writes it: flags, lifetime figures, character times, then ten "name score" ranks.</summary>
        static void WriteSave(string flags, string lifetime, int[] scores)
        {
            // The folder may not exist before the game has first run, and WriteAllLines would fail
            // without it.
            Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
            List<string> lines = new List<string> { flags, lifetime, "0|0|0|0|0|0|0" };
            for (int i = 0; i < 10; i++)
                lines.Add((i + 1) + "|BOB|" + scores[i]);
            File.WriteAllLines(SavePath, lines);
        }

        static void ReportSave(Driver d)
        {
            // The wait comes first so that the lines read back are those of the game's latest
            // write.
            d.WaitSaved();
            string[] lines = File.ReadAllLines(SavePath);
            // Keys are save0, save1 and onward, one per line, so the ranks come out as save3 to
            // save12.
            for (int i = 0; i < lines.Length; i++)
                d.Report("save" + i, lines[i]);
        }

        static void ReportTopTen(Driver d)
        {
            // Index 0 of the array is not a rank and is skipped.
            string[] top = d.Get<Leaderboard>("leaderboard").getTopScores();
            for (int i = 1; i <= 10; i++)
                d.Report("top" + i, top[i]);
        }

        /// <summary>
        /// The three helpers differ only in which screen's cursor field Pick works on; entry
        /// numbers follow that screen's own list.
        /// </summary>
        static void Choose(Driver d, int entry) => d.Pick("MenuScreen.cursorindex", entry);

        static void PauseChoose(Driver d, int entry) => d.Pick("Pause.cursorindex", entry);

        static void OptionChoose(Driver d, int entry) => d.Pick("OptionScreen.cursorindex", entry);

        static void StartRound(Driver d)
        {
            // On the menu Start Game is entry 0; anywhere else, as on the game-over screen, A on
            // pad 0 starts the next round.
            if (d.State == 1)
                Choose(d, 0);
            else
                d.Tap(0, Pad.A);
            d.WaitFor(() => d.State == 2, 30, "a round");
        }

        /// <summary>How far player one moves in 10 updates with the stick pushed right or the d-pad held right.</summary>
        static float MoveRight(Driver d, bool dpad, string player = "p1", int pad = 0)
        {
            // Only x is measured, so any vertical drift is ignored.
            float before = d.Get<Vector2>(player + ".Position").X;
            if (dpad)
                d.Hold(pad, Pad.DPadRight);
            else
                d.Pads.Stick(pad, 1, 0);
            d.Frame(10);
            float moved = d.Get<Vector2>(player + ".Position").X - before;
            // Both inputs are released whichever was used, and two more updates let the player
            // stop before the next measurement begins.
            d.Release(pad, Pad.DPadRight);
            d.Pads.Stick(pad, 0, 0);
            d.Frame(2);
            return moved;
        }

        /// <summary>From the menu, opens Options, then Controls, toggles the setting on one row and goes back.</summary>
        static void ToggleControl(Driver d, int row)
        {
            Choose(d, Options);
            d.WaitFor(() => d.State == 4, 30, "the options");
            // Options entry 1 opens the controls list; the rows used here are 2 movement, 3 speed,
            // 4 team and 6 blanket, each changed by one choice.
            OptionChoose(d, 1);
            OptionChoose(d, row);
            // B from the controls list leaves options straight back to the menu, which the wait
            // checks.
            d.Tap(0, Pad.B);
            d.WaitFor(() => d.State == 1, 30, "the menu");
        }

        public static void Startup(Driver d)
        {
            // Five updates pass first, so the content has loaded and the first frames are done
            // before anything is read.
            d.Frame(5);
            PresentationParameters screen = d.Main.GraphicsDevice.PresentationParameters;
            d.Report("backbuffer", screen.BackBufferWidth + "x" + screen.BackBufferHeight);
            // Fields the Driver reads by name; one still null counts as not loaded.
            string[] content = { "songMenu", "songRed", "songBlue", "songGreen", "songClassic", "songQuiff", "songBigorb", "songSilence", "PlayerSpawn", "OrbDelete", "GameOver", "font", "splashVid", "pressStartScreen", "gameoversingle", "gameovermulti" };
            d.Report("loaded", content.Count(name => d.Get<object>(name) != null) + "/" + content.Length);
            d.Report("state", d.State);
        }

        public static void SplashPadTwo(Driver d)
        {
            d.Frame(5);
            // Pad 1 is PlayerIndex.Two.
            d.Tap(1, Pad.A);
            d.Report("state", d.State);
        }

        public static void SplashTimeout(Driver d)
        {
            // At 60 updates per second, 540 updates make nine seconds, and 540 plus 120 make
            // eleven.
            d.Frame(540);
            d.Report("at9s", d.State);
            d.Frame(120);
            d.Report("at11s", d.State);
        }

        public static void SignInPadTwo(Driver d)
        {
            // StartToMenu(1) signs in with Start on pad 1 instead of pad 0.
            d.StartToMenu(1);
            d.Report("state", d.State);
            d.Report("mainPlayer", d.Get<PlayerIndex>("mainPlayer"));
            ReportSave(d);
        }

        public static void TrialMenu(Driver d)
        {
            d.StartToMenu();
            List<int> steps = new List<int>();
            for (int i = 0; i < 6; i++)
            {
                // One downward flick of the left stick moves the cursor one step, and the reading
                // after each flick records where the skipping put it.
                d.Flick(0, 0, -1);
                steps.Add(d.Get<int>("MenuScreen.cursorindex"));
            }
            d.Report("steps", string.Join(",", steps));
            Choose(d, FullGameOrUnlockables);
            d.Frame(10);
            d.Report("trial", Guide.IsTrialMode);
            d.Report("state", d.State);
        }

        public static void HighScore(Driver d)
        {
            // Seeded ranks run from 50 down to 5, so the 10 of one pie in a lost round still
            // enters the board.
            WriteSave("false|false|false|false|false", "0|0|0|0|0|0|0|0|0", new[] { 50, 45, 40, 35, 30, 25, 20, 15, 10, 5 });
            d.StartToMenu();
            LoseARound(d);
            d.Report("score", d.Get<int>("score"));
            d.WaitFor(() => Guide.IsVisible, 10, "the keyboard guide");
            // P and X are typed, then character 8 (backspace) takes out the X and 13 (Enter)
            // closes the keyboard on a single P.
            d.Pads.Text("P");
            d.Pads.Text("X");
            d.Pads.Key(8);
            d.Pads.Key(13);
            d.Frame(2);
            d.Report("guideClosed", !Guide.IsVisible);
            // The entry is stored only after the keyboard closes, so the scenario waits until a
            // rank starting "  P " appears.
            d.WaitFor(() => d.Get<Leaderboard>("leaderboard").getTopScores().Any(s => s != null && s.StartsWith("  P ")), 60, "the initials");
            ReportTopTen(d);
            ReportSave(d);
        }

        public static void LoadSave(Driver d)
        {
            // Flags and lifetime figures differ from the defaults, so reading them back proves the
            // save was used; unlocked entries 2 to 6 come from the five flags.
            WriteSave("true|false|true|false|false", "7|0|0|3|0|0|0|0|0", new[] { 900, 800, 700, 600, 500, 400, 300, 200, 100, 50 });
            d.StartToMenu();
            d.Report("unlocked", string.Join(",", d.Get<bool[]>("OptionScreen.unlocked")));
            ReportTopTen(d);
        }

        public static void BrokenSave(Driver d)
        {
            // Only the flag line is malformed and the rest is a valid save, so that line alone
            // decides the outcome.
            WriteSave("yes|no", "0|0|0|0|0|0|0|0|0", new[] { 50, 45, 40, 35, 30, 25, 20, 15, 10, 5 });
            // Sign-in is done by hand instead of StartToMenu: Start is held until the menu shows,
            // then released, and 60 updates give the game time to reject the save and leave the
            // menu.
            d.WaitFor(() => d.State == 0, 600, "the splash");
            d.Tap(0, Pad.A);
            d.Hold(0, Pad.Start);
            d.WaitFor(() => d.State == 1, 10, "the menu");
            d.Release(0, Pad.Start);
            d.Frame(60);
            d.Report("state", d.State);
        }

        public static void SoloRound(Driver d)
        {
            d.StartToMenu();
            StartRound(d);
            d.Report("stick", MoveRight(d, false));
            d.Report("dpadBefore", MoveRight(d, true));
            // CollectPie reports the score after the pie, 10 here.
            d.Report("pie", d.CollectPie());
            d.Report("orbs", d.Get<List<Enemy>>("enemies").Count);
            d.Report("boost", d.Get<int>("p1.speedtimer"));
            d.RunIntoOrb();
            d.Report("over", d.State);
            // B on the game-over screen returns to the menu, where ToggleControl has to start.
            d.Tap(0, Pad.B);
            // Row 2 switches the movement scheme so that the d-pad also moves the player.
            ToggleControl(d, 2);
            StartRound(d);
            d.Report("dpadAfter", MoveRight(d, true));
        }

        /// <summary>Starts a solo round, collects a pie so that an orb comes, and runs into it.</summary>
        static void LoseARound(Driver d)
        {
            StartRound(d);
            d.CollectPie();
            d.RunIntoOrb();
        }

        /// <summary>Player one's step per update with the stick held right, once it has settled.</summary>
        static float Step(Driver d)
        {
            // The first three updates let the stick take effect, the next five are averaged into
            // one step, and the last three let the player stop.
            d.Pads.Stick(0, 1, 0);
            d.Frame(3);
            float before = d.Get<Vector2>("p1.Position").X;
            d.Frame(5);
            float step = (d.Get<Vector2>("p1.Position").X - before) / 5;
            d.Pads.Stick(0, 0, 0);
            d.Frame(3);
            return step;
        }

        public static void SpeedBoost(Driver d)
        {
            d.StartToMenu();
            StartRound(d);
            // A pie first, so the meter holds 20 for the trigger to drain.
            d.CollectPie();
            int meter = d.Get<int>("p1.speedtimer");
            // Triggers takes the pad, then the left and right trigger; here the right one is held
            // full.
            d.Pads.Triggers(0, 0, 1);
            d.Report("boosted", Step(d));
            d.Pads.Triggers(0, 0, 0);
            // The drain is taken across the eleven updates that Step runs.
            d.Report("drained", meter - d.Get<int>("p1.speedtimer"));
            d.Report("plain", Step(d));
            d.Hold(0, Pad.RightShoulder);
            d.Report("bumperBefore", Step(d));
            d.Release(0, Pad.RightShoulder);
            // Pause entry 3 leaves for the menu, where row 3 switches the speed scheme; a pie in
            // the next round refills the meter for the bumper.
            d.Tap(0, Pad.Start);
            PauseChoose(d, 3);
            d.WaitFor(() => d.State == 1, 30, "the menu");
            ToggleControl(d, 3);
            StartRound(d);
            d.CollectPie();
            d.Hold(0, Pad.RightShoulder);
            d.Report("bumperAfter", Step(d));
            d.Release(0, Pad.RightShoulder);
        }

        /// <summary>Collects pies until a power-up shows, and goes for it, until the counter moves.</summary>
        static void CollectPowerUp(Driver d, string counter)
        {
            // Loops until the named counter leaves 0: a round lost to an orb is restarted, each
            // pie may bring a power-up (doPickup), and player one is steered to 16 past its
            // position.
            while (d.Get<int>(counter) == 0)
            {
                if (d.State == 3)
                    StartRound(d);
                d.CollectPie();
                if (d.Get<bool>("doPickup"))
                    d.SteerTo(0, "p1", () => d.Get<Vector2>("pickup.Position") + new Vector2(16, 16));
            }
        }

        public static void PowerUp(Driver d)
        {
            d.StartToMenu();
            StartRound(d);
            CollectPowerUp(d, "numPowerUps");
            int effect = d.Get<int>("effectnum");
            // Two updates after effectnum is read let the chosen effect start before its flag is
            // checked.
            d.Frame(2);
            // Indexed by effect, which runs from 1 to 5, so entry 0 is never read, and entry 3 is
            // never read because score-up is checked through the score.
            string[] flags = { "", "bigpieeffect", "smallsweepereffect", "scoreupeffect", "orbawayeffect", "picniceffect" };
            d.Report("effect", effect);
            // Pies add 10 each, so a score ending in 5, which pies alone never give, marks
            // score-up as started.
            d.Report("started", effect == 3 ? d.Get<int>("score") % 10 == 5 : d.Get<bool>(flags[effect]));
        }

        /// <summary>Every power-up drawn is a blanket.</summary>
        class BlanketDraw : Random
        {
            /// <summary>
            /// Only this two-argument overload is replaced, and other Random methods keep their
            /// usual results.
            /// </summary>
            public override int Next(int minValue, int maxValue) => 70;
        }

        public static void ManualBlanket(Driver d)
        {
            d.StartToMenu();
            // Row 6 sets the blanket scheme to 1, which the next report shows.
            ToggleControl(d, 6);
            d.Report("scheme", d.Get<int>("OptionScreen.blanketScheme"));
            StartRound(d);
            // The draw is swapped into the game's Rand only after the round starts, so the menus
            // before it use the normal one.
            d.Set("Rand", new BlanketDraw());
            CollectPowerUp(d, "numberBlankets");
            d.Frame(10);
            d.Report("stocked", d.Get<int>("numberBlankets"));
            d.Report("outBefore", d.Get<bool>("picniceffect"));
            // Y on pad 0 lays the stocked blanket and sets picniceffect at once.
            d.Tap(0, Pad.Y);
            d.Report("out", d.Get<bool>("picniceffect"));
            // Up to 120 updates for blanket1's animation to end; the stock is read after that.
            d.WaitFor(() => !d.Get<bool>("blanket1.animate"), 120, "the blanket");
            d.Frame(2);
            d.Report("left", d.Get<int>("numberBlankets"));
        }

        public static void Pause(Driver d)
        {
            d.StartToMenu();
            StartRound(d);
            d.CollectPie();
            // Thirty updates of play give the round some time before the restart, which the
            // playtime report bounds.
            d.Frame(30);
            d.Tap(0, Pad.Start);
            d.Report("paused", d.Get<bool>("gamepaused"));
            d.Tap(0, Pad.B);
            d.Report("resumed", !d.Get<bool>("gamepaused"));
            d.Tap(0, Pad.Start);
            d.Tap(0, Pad.A);
            d.Report("restart", d.State + "," + d.Get<int>("score") + "," + d.Get<bool>("gamepaused"));
            d.Report("playtime", d.Get<int>("lifetimePlaytime"));
            d.Tap(0, Pad.Start);
            PauseChoose(d, 1);
            d.Report("options", d.State);
            d.Tap(0, Pad.B);
            d.Report("back", d.State + "," + d.Get<bool>("gamepaused"));
            PauseChoose(d, 3);
            d.Report("exit", d.State);
            StartRound(d);
            d.Frame(10);
            d.Report("next", d.State + "," + d.Get<int>("score") + "," + d.Get<bool>("gamepaused"));
        }

        public static void GameOver(Driver d)
        {
            d.StartToMenu();
            LoseARound(d);
            d.Frame(5);
            // The figures are read before the checks, so each Shows call looks for the exact
            // values; these positions are the single-player results layout.
            int score = d.Get<int>("score"), orbs = d.Get<int>("orbsdestroyed"), powerUps = d.Get<int>("numPowerUps");
            d.Report("showsScore", d.Shows(score.ToString(), 589, 160, 1.3f, true));
            // Score plus one checks that the match does not accept just any number at that spot.
            d.Report("showsWrongScore", d.Shows((score + 1).ToString(), 589, 160, 1.3f, true));
            d.Report("showsOrbs", d.Shows(orbs.ToString(), 589, 194, 1f, true));
            d.Report("showsPowerUps", d.Shows(powerUps.ToString(), 589, 248, 1f, true));
            d.Tap(0, Pad.A);
            d.Report("again", d.State + "," + d.Get<int>("score") + "," + d.Get<int>("lifetimeNumGames"));
            d.CollectPie();
            // The second round is lost the same way, so lifetimeNumGames reaches 2 before B.
            d.RunIntoOrb();
            d.Tap(0, Pad.B);
            d.Report("menu", d.State + "," + d.Get<int>("lifetimeNumGames"));
            ReportSave(d);
        }

        public static void OptionsScreen(Driver d)
        {
            d.StartToMenu();
            Choose(d, Options);
            // A opens the paged view read through OptionScreen.HtPP, which the right bumper turns.
            d.Tap(0, Pad.A);
            List<int> pages = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                d.Tap(0, Pad.RightShoulder);
                pages.Add(d.Get<int>("OptionScreen.HtPP"));
            }
            d.Report("pages", string.Join(",", pages));
            // Entry 1 shows the controls list (DisplayOptions); the bumpers then pick player 2 and
            // back to 1 before the rows are changed.
            OptionChoose(d, 1);
            d.Report("list", d.Get<bool>("OptionScreen.DisplayOptions"));
            d.Tap(0, Pad.RightShoulder);
            d.Report("player2", d.Get<int>("OptionScreen.player"));
            d.Tap(0, Pad.LeftShoulder);
            d.Report("player1", d.Get<int>("OptionScreen.player"));
            OptionChoose(d, 2);
            d.Report("movement", d.Get<int>("OptionScreen.controlScheme"));
            OptionChoose(d, 3);
            d.Report("speed", d.Get<int>("OptionScreen.speedScheme"));
            OptionChoose(d, 6);
            d.Report("blanket", d.Get<int>("OptionScreen.blanketScheme"));
            d.Tap(0, Pad.B);
            d.Report("back", d.State);
        }

        public static void TeamFromPause(Driver d)
        {
            // Only flag 1 is set, so team 3 is open beside teams 0 and 1.
            WriteSave("false|true|false|false|false", "0|0|0|0|0|0|0|0|0", new[] { 900, 800, 700, 600, 500, 400, 300, 200, 100, 50 });
            d.StartToMenu();
            StartRound(d);
            d.Tap(0, Pad.Start);
            PauseChoose(d, 1);
            OptionChoose(d, 1);
            // Row 4 holds the team; each A moves to the next unlocked colour, and the value is
            // read after every tap.
            OptionChoose(d, 4);
            List<int> teams = new List<int> { d.Get<int>("OptionScreen.colourScheme") };
            for (int i = 0; i < 2; i++)
            {
                d.Tap(0, Pad.A);
                teams.Add(d.Get<int>("OptionScreen.colourScheme"));
            }
            d.Report("teams", string.Join(",", teams));
            // A fourth A brings the cycle back to team 1, and its song must then be the one
            // queued.
            d.Tap(0, Pad.A);
            d.Report("song", MediaPlayer.Queue.ActiveSong == d.Get<Song>("songBlue"));
            d.Tap(0, Pad.B);
            d.Report("back", d.State + "," + d.Get<bool>("gamepaused"));
        }

        public static void CreditsScreen(Driver d)
        {
            d.StartToMenu();
            Choose(d, Credits);
            d.Report("credits", d.State);
            // 660 updates, eleven seconds at 60 per second, on the credits before the unlock is
            // read.
            d.Frame(660);
            d.Report("unlocked", d.Get<bool[]>("OptionScreen.unlocked")[6]);
            d.Tap(0, Pad.B);
            d.Report("back", d.State);
            // A held on from one choice of Credits, through B back to the menu, chooses nothing more.
            d.Hold(0, Pad.A);
            // With the menu cursor still on Credits, the held A opens them again; B then leaves
            // while A stays held.
            d.WaitFor(() => d.State == 5, 10, "the credits");
            d.Tap(0, Pad.B);
            d.Report("heldA", d.State);
            d.Release(0, Pad.A);
            ReportSave(d);
        }

        public static void StatisticsScreen(Driver d)
        {
            // A lifetime score of 1234 and 17 games are seeded so they can be found on screen.
            WriteSave("false|false|false|false|false", "1234|0|0|17|0|0|0|0|0", new[] { 900, 800, 700, 600, 500, 400, 300, 200, 100, 50 });
            d.StartToMenu();
            // The device is taken before Statistics opens, so the check after it compares the very
            // same object.
            object device = d.Get<object>("device");
            Choose(d, Statistics);
            d.Frame(10);
            d.Report("state", d.State);
            // Ranks run down x 150 and lifetime figures down x 615, from y 150 with 27 between
            // rows: rank ten is at 150 + 9 × 27 = 393, and games sit on the fourth row at 231.
            d.Report("showsFirst", d.Shows("BOB 900", 150, 150));
            d.Report("showsTenth", d.Shows("BOB 50", 150, 150 + 9 * 27));
            d.Report("showsScore", d.Shows("1234", 615, 150));
            d.Report("showsGames", d.Shows("17", 615, 150 + 3 * 27));
            d.Report("sameDevice", ReferenceEquals(device, d.Get<object>("device")));
        }

        public static void Unlockables(Driver d)
        {
            d.StartToMenu();
            Choose(d, FullGameOrUnlockables);
            d.Report("fromMenu", d.State);
            d.Tap(0, Pad.B);
            d.Report("backToMenu", d.State);
            StartRound(d);
            d.Tap(0, Pad.Start);
            // Pause entry 2 opens the unlockables.
            PauseChoose(d, 2);
            d.Report("fromPause", d.State);
            d.Tap(0, Pad.B);
            d.Report("backToRound", d.State);
        }

        public static void TrialBigorb(Driver d)
        {
            // Lifetime field 4 at 1000 orbs meets the bigorb threshold, but without paid this run
            // stays in trial mode.
            WriteSave("false|false|false|false|false", "0|0|0|0|1000|0|0|0|0", new[] { 900, 800, 700, 600, 500, 400, 300, 200, 100, 50 });
            d.StartToMenu();
            LoseARound(d);
            // B to the menu and five more updates give the unlock check its chance before entry 5
            // is read.
            d.Tap(0, Pad.B);
            d.Frame(5);
            d.Report("unlocked", d.Get<bool[]>("OptionScreen.unlocked")[5]);
        }

        public static void CoOp(Driver d)
        {
            d.StartToMenu();
            Choose(d, Multiplayer);
            d.Report("join", d.State);
            // Start on pad 1 joins player two.
            d.Tap(1, Pad.Start);
            d.Report("round", d.State + "," + d.Get<int>("MenuScreen.gametype"));
            d.Report("p2row", d.Get<int>("p2.y"));
            // The joining Start is still held as the round begins, so the round opens paused.
            d.Tap(1, Pad.B);
            // Each stick is measured while the other player's x is watched, so each player must
            // stay put while the other moves.
            float p2Before = d.Get<Vector2>("p2.Position").X;
            d.Report("p1moves", MoveRight(d, false));
            d.Report("p2still", d.Get<Vector2>("p2.Position").X - p2Before);
            float p1Before = d.Get<Vector2>("p1.Position").X;
            d.Report("p2moves", MoveRight(d, false, "p2", 1));
            d.Report("p1still", d.Get<Vector2>("p1.Position").X - p1Before);
            // Both pies go to player one on pad 0, so player two ends the round on 0.
            d.CollectPie();
            d.CollectPie();
            d.RunIntoOrb();
            d.Frame(5);
            int total = d.Get<int>("score") + d.Get<int>("score2");
            // The multiplayer results show the sum of both scores at y 158 and the winner's label
            // at y 328.
            d.Report("showsTotal", d.Shows(total.ToString(), 589, 158, 1.3f, true));
            d.Report("showsP1", d.Shows("P1", 589, 328, 1f, true));
            d.Report("showsTie", d.Shows("TIE", 589, 328, 1f, true));
            // The same results for a round in which each scored 20 and only P1 took a power-up.
            d.Set("score", 20);
            d.Set("score2", 20);
            d.Set("numPowerUps", 1);
            d.Set("numPowerUpsP2", 0);
            d.Set("timeinSafe1", 0f);
            d.Set("timeinSafe2", 0);
            d.Report("showsP2", d.Shows("P2", 589, 328, 1f, true));
            // Next round P2 boosts; the round after starts P2's boosting afresh.
            d.Tap(0, Pad.A);
            // Player two collects a pie into score2 on pad 1, which also brings the orb that ends
            // this round.
            d.CollectPie(1, "p2", "score2");
            // Pad 1's right trigger is held full for 30 updates.
            d.Pads.Triggers(1, 0, 1);
            d.Frame(30);
            d.Pads.Triggers(1, 0, 0);
            d.RunIntoOrb();
            // Read once after this round ends and again after A starts the next one.
            d.Report("p2boosting", d.Get<Player>("p2").getSecondsBoosting());
            d.Tap(0, Pad.A);
            d.Report("p2boostingNext", d.Get<Player>("p2").getSecondsBoosting());
        }

        /// <summary>Splash and sign-in with the window out of focus, as after the player clicks another
        /// window: the game opens its storage selector only while active, so no device is chosen.</summary>
        static void StartToMenuUnfocused(Driver d)
        {
            d.WaitFor(() => d.State == 0, 600, "the splash");
            d.Tap(0, Pad.A);
            d.WaitFor(() => d.State == -1, 60, "the press-start screen");
            // The focus loss goes to the game window's handle before Start, so sign-in happens
            // while the game is inactive.
            d.Pads.FocusLost(d.Main.Window.Handle);
            d.Tap(0, Pad.Start);
            d.WaitFor(() => d.State == 1, 60, "the menu");
            d.Frame(10);
            d.Report("noDevice", d.Get<object>("device") == null);
        }

        public static void NoDeviceStatistics(Driver d)
        {
            StartToMenuUnfocused(d);
            // Without a device, Statistics falls back to the press-start screen; once the save has
            // settled, Start signs in again and Statistics is retried.
            Choose(d, Statistics);
            d.Frame(5);
            d.Report("state", d.State);
            d.WaitSaved();
            d.Tap(0, Pad.Start);
            Choose(d, Statistics);
            d.Report("retried", d.State);
        }

        public static void NoDeviceRound(Driver d)
        {
            StartToMenuUnfocused(d);
            LoseARound(d);
            d.Report("over", d.State);
            // B from game over saves the round on the device chosen then, and the file is read
            // after that.
            d.Tap(0, Pad.B);
            d.Report("menu", d.State);
            ReportSave(d);
        }

        public static void ExitGame(Driver d)
        {
            d.StartToMenu();
            Choose(d, Exit);
            // Thirty updates follow the choice of Exit before the report.
            d.Frame(30);
            d.Report("stillRunning", true);
        }
    }
}
