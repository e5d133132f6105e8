/*
 * Runs the whole game as one state machine keyed on the integer gameState: each frame Update
 * advances the current state's logic and Draw renders the same state, with overlays drawn on top.
 * Update moves through sign-in and pad claiming, the menus, the round loop, game over, options,
 * credits, unlockables and leaderboard. In a round, collecting the pie adds orbs and may place a
 * pickup, and touching an unprotected orb ends the round. Pickup effects are applied each frame by
 * p1effector or p2effector and undone by p1deffector or p2deffector, which share flags and
 * frame-count timers, and whoeffect selects the player. Lifetime stats, unlocks and the
 * leaderboard live in a pipe-separated save file: GetDevice and CheckSaveData load or create it,
 * resetGame and unlocks write it through SaveNewScores on background threads, and saveInProgress
 * with saveLock keeps those threads from writing at the same time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;

namespace PieCollect {
    ///<summary>
    ///This is the main type for your game
    ///</summary>
    public class GameMain : Microsoft.Xna.Framework.Game {
        /// <summary>
        /// Asks for an 800x600 back buffer in the constructor, while spawning and layout use the
        /// smaller 768x568 logical screen viewport.
        /// </summary>
        GraphicsDeviceManager graphics;

        //SpritebBatch 2D, draws using this
        SpriteBatch spriteBatch;

        //List of enemies that appear in game
        List<Enemy> enemies;
        /// <summary>
        /// Count of orbs, kept equal to enemies.Count by hand. Every loop over enemies uses it as
        /// the bound, so each Add or Remove must change it in the same step.
        /// </summary>
        private int enemiesNumber;

        //Song variables content loaded as Song
        Song songMenu;
        /// <summary>
        /// One track per colour scheme, picked by OptionScreen.colourScheme values 0 to 6 whenever
        /// a round, game over, options or unlockables state starts or restarts music.
        /// </summary>
        Song songRed;
        Song songBlue;
        Song songGreen;
        Song songClassic;
        Song songQuiff;
        Song songBigorb;
        Song songSilence;

        //Sound effect variables
        SoundEffect PlayerSpawn;
        SoundEffect OrbDelete;
        SoundEffect GameOver;

        /// <summary>
        /// Asset names for the three sound effects, loaded by a separate ContentManager in
        /// Initialize rather than in LoadContent.
        /// </summary>
        string PlayerSpawnName = "Spawn";
        string OrbDeleteName = "Delete";
        string GameOverName = "game_over";

        //Texture for returned video
        Texture2D videoTexture;

        //Statistics variables
        private int score;
        /// <summary>
        /// Orbs p1 removed by touching them while orb-away was active. orbsdestroyed2 counts the
        /// same for p2.
        /// </summary>
        private int orbsdestroyed;
        /// <summary>
        /// Milliseconds p1 spent below the safe zone's top edge this round, as a float so that
        /// dividing by 1000 keeps the fraction for the game-over display.
        /// </summary>
        private float timeinSafe1;

        /// <summary>
        /// The same safe-zone time for p2, held as an int, so dividing it by 1000 drops the
        /// fraction.
        /// </summary>
        private int timeinSafe2;
        private int score2;
        private int orbsdestroyed2;
        /// <summary>
        /// Incremented each time p1 collects a power-up pickup.
        /// </summary>
        private int johnunlockscore;
        
        //Gamestate values, keep in top/top configuration
        public int gameState; //-2: MultiplayerOption Screen -1: PressStart Screen 0: Splash 1: MenuScreen 2: Game Loop 3:GameOver 4:Option 5: Credits 6: Unlockables 7: Leaderboard
        /// <summary>
        /// State that the options (4) and unlockables (6) screens return to on B: 1 for the main
        /// menu or 2 for a paused round. Those screens also read it to choose music and to decide
        /// whether their time counts as paused.
        /// </summary>
        private int prevGameState;

        /// <summary>
        /// Roll from rand.Next(10), 0 to 9, made when a pie is collected with no effect active. A
        /// value of 6 or more places a pickup.
        /// </summary>
        int spawnpickup;
        /// <summary>
        /// True while a pickup is on the field. It gates the pickup's update, drawing and
        /// collision, and it is cleared on each pie collection before the new roll.
        /// </summary>
        private bool doPickup;

        //Size of the screen in use
        private Viewport screen;

        //Screens and buttons
        private Menu MenuScreen;
        private OptionsMenu OptionScreen;
        private PauseMenu Pause;

        //Character the player controls
        private Player p1;
        /// <summary>
        /// The second player's sprite. p2.Update and handleSpeedgauge run in every round, but p2's
        /// input, collisions and drawing run only when MenuScreen.gametype is 1.
        /// </summary>
        private Player p2;

        //Pie character
        private Pie thePie;

        //Effect for player
        int maxbigpietimer = 900;
        /// <summary>
        /// Effect lengths in Update frames. Each active timer loses one per frame, so 900 frames
        /// last 15 seconds at XNA's default fixed step of 60 frames a second.
        /// </summary>
        int maxorbawaytimer = 900;
        int maxsmallsweepertimer = 900;
        /// <summary>
        /// Starts at 1 so the score-up effect ends on its first counted frame: 1 drops to 0, the
        /// deffector runs, and it sets the value back to 1.
        /// </summary>
        int scoreuptimer = 1; //flag value
        int maxpicniceffecttimer = 900;
        /// <summary>
        /// True while an effector still has work to do. Update calls p1effector or p2effector each
        /// frame until the effector clears this flag.
        /// </summary>
        private bool effecting;
        private bool bigpieeffect;
        private bool orbawayeffect;
        private bool smallsweepereffect;
        private bool scoreupeffect;
        private bool picniceffect;
        /// <summary>
        /// Owner of the current effect, 1 for p1 and 2 for p2. It chooses which effector and
        /// deffector run, where popup text is placed and which player's orb-away sprite is drawn.
        /// </summary>
        private int whoeffect;

        //Bottom left of screen
        private float bigpietimer;
        /// <summary>
        /// Frames left for the effects that show a gauge. Draw uses half of the active one as the
        /// power-up gauge length.
        /// </summary>
        private float orbawaytimer;
        private float smallsweepertimer;

        //Effect lasting time
        private bool effectactive;

        //Pickup and UI related for picnic blanket
        private Powerup pickup;
        /// <summary>
        /// Popup text state. The effectors set textID, and Draw turns off each popup once
        /// text.counter reaches 750.
        /// </summary>
        private PowerupText text;
        private int numPowerUps;
        private int numPowerUpsP2;
        float picniceffecttimer;
        /// <summary>
        /// Blankets in stock for p1 and p2. A pickup's blanket outcome adds one, a manual deploy
        /// needs exactly one, and finishing a laid blanket removes one.
        /// </summary>
        private int numberBlankets;
        private int numberBlankets2;

        //Random power up gets
        System.Random Rand; //random class
        /// <summary>
        /// Roll from Rand.Next(1, 75), so 1 to 74. The pickup collision code maps ranges of it to
        /// effect kinds.
        /// </summary>
        private int randomeffect;
        /// <summary>
        /// Kind of effect the effectors apply: 1 big pie, 2 smaller sweeper, 3 extra points, 4 orbs
        /// away, 5 blanket.
        /// </summary>
        private int effectnum;

        //Playing in game variables
        private bool playingGame;
        /// <summary>
        /// playingGame and playingMenu record which family of music is running. A state therefore
        /// starts its track only once on entry rather than on every frame.
        /// </summary>
        private bool playingMenu;
        private bool haveBoosted = false;
        /// <summary>
        /// When true, the main menu opens the storage device selector on its next frame while the
        /// window is active. GetDevice on cancel, HandleDevice and a device disconnect all set it
        /// again.
        /// </summary>
        private bool triggerFirstSave = true;

        //Controller data
        SignedInGamer mainGamer;
        /// <summary>
        /// Pad of the gamer who pressed Start on the press-start screen. Most input polling,
        /// pausing and Guide calls use this index.
        /// </summary>
        PlayerIndex mainPlayer;
        /// <summary>
        /// Pad claimed on the multiplayer join screen. Until a pad is claimed it holds the enum
        /// default, PlayerIndex.One, so B and A checks in solo also read pad one.
        /// </summary>
        PlayerIndex secondPlayer;
        GamePadState previousGamePadState;
        private bool lastOne;
        private bool lastTwo;
        private bool lastThree;
        private bool lastFour;

        //SplashScreen
        Splash SplashScreen;

        /// <summary>
        /// Set for four seconds by DisplayP2PurchaseOverlay on its own thread, and read by Draw to
        /// show the purchase popup.
        /// </summary>
        bool showP2PurchaseOverlay = false;

        //Which character sprite to use in the howtoplay in-game sprite
        Sprite2D mainCurrentHtPP;
        
        //Backgrounds for inGame colour scheme
        Sprite2D backgroundred;
        Sprite2D backgroundblue;
        Sprite2D backgroundgreen;
        Sprite2D backgroundclassic;
        Sprite2D backgroundbigorb;
        Sprite2D backgroundquiff;
        Sprite2D backgroundsilence;
        //Credits
        Sprite2D credits;
        /// <summary>
        /// Moment the credits screen opened. The credits state measures time since then to test the
        /// silence unlock.
        /// </summary>
        DateTime beginViewingCredits;

        //Round timing
        DateTime roundTimeStart;
        /// <summary>
        /// roundTimeStart and roundTimeEnd bound a round in wall-clock time. Play time is their
        /// difference minus timeSpentPaused, both on the game-over screen and in resetGame.
        /// </summary>
        DateTime roundTimeEnd;

        //Safezone
        Sprite2D safezone;

        //Loaded SpriteFonts placeholder uses the default
        SpriteFont font;
        Texture2D gameoversingle;
        Texture2D gameovermulti;
        Texture2D pressStartScreen;
        Texture2D pressStartP2Screen;
        /// <summary>
        /// Set once the sign-in guide has been shown. Sign-out, device loss, a gamer without
        /// purchase rights, or no signed-in gamers clears it, which shows the guide again.
        /// </summary>
        private bool signedIn = false;

        //Unlockability related variables
        private Unlockable unlocks;
        private UnlockMenu unlockscreen;
        
        //Positions to display screen
        private Vector2 fontPos;
        private Vector2 timerPos;
        private Vector2 pietimerPos;
        private Vector2 orbawaytimerPos;
        private Vector2 smallsweepertimerPos;

        //Player that died Pos
        private Vector2 playerThatDiedPosition;

        //Background pause 
        Texture2D pauseBackground;

        //Paused? Boolean silly
        private bool gamepaused;

        //multiplayer boolean
        private bool pressedDeploy;
        /// <summary>
        /// pressedDeploy and pressedDeploy2 mark a manual blanket deploy. The blanket effector lays
        /// the smaller 75-pixel blanket when the flag is set, and orb contact or a finished blanket
        /// clears it.
        /// </summary>
        private bool pressedDeploy2;

        //Title Safe vectors
        TitleSafe topLeft;
        TitleSafe topRight;
        TitleSafe bottomLeft;
        TitleSafe bottomRight;

        //PicnicBlanket
        PicnicBlanket blanket1;
        
        //powerup gauge that shows when powerup is activated
        Gauge powerupgauge;
        /// <summary>
        /// Speed boost gauges for p1 and p2. Player.handleSpeedgauge drives them each frame, and
        /// Draw repositions and scales them in the HUD.
        /// </summary>
        Gauge speedgauge;
        Gauge speedgauge2;

        //debug mode that shows the spawn safe rectangle
        bool DEBUG;

        /// <summary>
        /// Milliseconds spent paused, or in options or unlockables opened from a round. It is
        /// subtracted from round length and cleared by resetGame.
        /// </summary>
        int timeSpentPaused;

        //Highscores
        Sprite2D leaderboardBackground;
        /// <summary>
        /// Two handles to the same texture. Draw crops the left 40-pixel square for p1's icon and
        /// the next square for p2's.
        /// </summary>
        Texture2D stockedBlanketUI;
        Texture2D stockedBlanketUI2;
        Sprite2D scoreImage;
        /// <summary>
        /// Score captured when the initials keyboard opens, so GetTextFromPlayer enters the score
        /// from that game over even after the callback returns later.
        /// </summary>
        int newHighScore;

        Video splashVid;
        VideoPlayer splashVidPlayer;

        object stateObj;
        /// <summary>
        /// Storage device from the Guide selector. GetDevice sets it, and HandleDevice and
        /// HandleDevice2 null it before prompting again.
        /// </summary>
        StorageDevice device;
        /// <summary>
        /// Null until CheckSaveData loads or creates the save file. The game-over check tests for
        /// null before using it.
        /// </summary>
        Leaderboard leaderboard;


        /// <summary>
        /// Latches for B on each pad. Options and unlockables leave when B is released after a
        /// press, not while it is held.
        /// </summary>
        bool buttonWasPressed;
        bool buttonWasPressed2;

        /// <summary>
        /// Shared between the game thread and the save, load and overlay threads. It is set while
        /// the save file is being read or written, spun on by SaveNewScores, DisplayUnlockOverlay
        /// and menu exit, and drawn as the saving overlay.
        /// </summary>
        bool saveInProgress;
        /// <summary>
        /// Makes the wait-then-set of saveInProgress in SaveNewScores one step, so only one waiting
        /// save takes the flag when it clears.
        /// </summary>
        readonly object saveLock = new object();
        Sprite2D saveOverlay;

        /// <summary>
        /// Limits the high score prompt to one check per game over. resetGame clears it for the
        /// next round.
        /// </summary>
        bool highScoreChecked;

        /// <summary>
        /// Compared with MediaPlayer.State in each state to decide when to start that state's track
        /// again.
        /// </summary>
        MediaState lastMediaState = MediaState.Playing;

        /// <summary>
        /// Unlock flags in effect now. They are written as the first save line, and in trial mode
        /// SaveNewScores clears them before writing.
        /// </summary>
        bool greenUnlocked, classicUnlocked, quiffUnlocked, bigorbUnlocked, silenceUnlocked;
        /// <summary>
        /// Unlocks already announced, so the overlay thread starts once per unlock. LoadFlags sets
        /// these together with the current flags, so loaded unlocks show no popup.
        /// </summary>
        bool wasGreenUnlocked, wasClassicUnlocked, wasQuiffUnlocked, wasBigorbUnlocked, wasSilenceUnlocked;
        Sprite2D unlockOverlay;
        Sprite2D p2PurchaseOverlay;
        /// <summary>
        /// True for the seven seconds DisplayUnlockOverlay holds it. Draw shows unlockOverlay only
        /// outside trial mode.
        /// </summary>
        bool unlockInProgress = false;

        /// <summary>
        /// Set once a round reaches 20 orbs. From then on, solo pie collections add to
        /// piesSinceQuiffUnlock until quiff unlocks or resetGame clears both.
        /// </summary>
        bool countQuiffUnlockPoints = false;
        int piesSinceQuiffUnlock = 0;
        /// <summary>
        /// Pies p1 collected this round, added to lifetimePiesCollected by resetGame.
        /// </summary>
        int numPiesCollected = 0;

        /// <summary>
        /// Lifetime totals, saved as the second save line in this order: score, playtime,
        /// power-ups, games, orbs deleted, pies, safe-haven seconds, speed-boost seconds,
        /// mostDevsImpressed. Only solo rounds add to them.
        /// </summary>
        int lifetimeOrbsDeleted = 0;
        int lifetimeScore = 0;
        int lifetimePlaytime = 0;
        int lifetimeNumPowerUps = 0;
        int lifetimeNumGames = 0;
        int lifetimePiesCollected = 0;
        int lifetimeSafeHaven = 0;
        int lifetimeSpeedBoosting = 0;
        /// <summary>
        /// Highest rounded star count of any solo round.
        /// </summary>
        int mostDevsImpressed = 0;
        /// <summary>
        /// Seconds of solo play per colour scheme, saved as the third line in the order red, blue,
        /// green, classic, quiff, bigorb, silence. The leaderboard shows the largest as the
        /// favourite.
        /// </summary>
        int lifetimeRed;
        int lifetimeBlue;
        int lifetimeGreen;
        int lifetimeClassic;
        int lifetimeQuiff;
        int lifetimeBigorb;
        int lifetimeSilence;

        /// <summary>
        /// Pixels kept between each right-aligned game-over number and the right edge of the
        /// game-over panel.
        /// </summary>
        static int END_GAME_RIGHT_BUFFER = 10;

        /// <summary>
        /// Builds every screen, player, sprite and gauge object without loading content, which
        /// happens later in LoadContent. Positions that depend on texture sizes or the title-safe
        /// area are set there too.
        /// </summary>
        public GameMain() {
            // Gamer services must be registered before any Guide or SignedInGamer call in Update
            // works.
            Components.Add(new GamerServicesComponent(this));
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;

            //New viewport
            screen = new Viewport();

            //Default
            screen.Width = 768;
            // Logical play area used for spawning, placement and title-safe layout, smaller than
            // the back buffer.
            screen.Height = 568;

            Content.RootDirectory = "Content"; 

            //Declare new screens and set up everything
            SplashScreen = new Splash();
            MenuScreen = new Menu();
            OptionScreen = new OptionsMenu();
            p1 = new Player();
            p2 = new Player();
            // Player sprite row offsets 0 and 32 match colour schemes 0 and 1. The options screen
            // rewrites y, animated and animationend when a scheme is picked.
            p1.y = 0;
            p1.animated = true;
            p1.animationend = 352;
            p2.y = 32;
            p2.animated = true;
            p2.animationend = 352;
            thePie = new Pie();
            // enemiesNumber is still 0 here, so the list starts with no reserved capacity and
            // grows as orbs are added.
            enemies = new List<Enemy>(enemiesNumber);
            safezone = new Sprite2D();

            pickup = new Powerup();
            text = new PowerupText();

            Rand = new System.Random();
            Pause = new PauseMenu();

            blanket1 = new PicnicBlanket();

            unlocks = new Unlockable();
            unlockscreen = new UnlockMenu();

            backgroundred = new Sprite2D();
            backgroundblue = new Sprite2D();
            backgroundgreen = new Sprite2D();
            backgroundclassic = new Sprite2D();
            backgroundbigorb = new Sprite2D();
            backgroundquiff = new Sprite2D();
            backgroundsilence = new Sprite2D();

            leaderboardBackground = new Sprite2D();

            saveOverlay = new Sprite2D();
            p2PurchaseOverlay = new Sprite2D();

            scoreImage = new Sprite2D();
            unlockOverlay = new Sprite2D();

            topLeft = new TitleSafe();
            topRight = new TitleSafe();
            bottomLeft = new TitleSafe();
            bottomRight = new TitleSafe();

            powerupgauge = new Gauge();
            speedgauge = new Gauge();
            speedgauge2 = new Gauge();

            //initial effect timer values
            bigpietimer = maxbigpietimer; 
            // Effect timers start full, so the first effect of a round counts down all 900 frames.
            orbawaytimer = maxorbawaytimer;
            smallsweepertimer = maxsmallsweepertimer;
            picniceffecttimer = maxpicniceffecttimer;

            credits = new Sprite2D();            
        }
        
        /// <summary>
        /// Adds one orb per collected pie: it rolls a spawn point clear of p1 and the blanket,
        /// counts the orb, checks the classic and quiff thresholds, then aims it and adds it in its
        /// protected spawn state.
        /// </summary>
        private void addNewEnemy() {
            Enemy newEnemy = new Enemy();
            
            newEnemy.assignNewPosition(screen); 
            // Rerolls the position until both spawn tests against p1 and blanket1 return something
            // other than 1.
            while (newEnemy.SpawncollidePlayer(p1) == 1 || newEnemy.SpawncollideBlanket(blanket1) == 1) {
                 newEnemy.assignNewPosition(screen);
            }
            
            newEnemy.LoadContent(Content);
            // The count goes up before the unlock test, so unlockclassic sees the new total; the
            // first orb is tested as 1.
            enemiesNumber++;

            if (!classicUnlocked) {
                classicUnlocked = unlocks.unlockclassic(enemiesNumber);

                // The overlay thread starts only when this unlock was not announced before. It
                // waits while a save is in progress, then shows the popup.
                if (classicUnlocked && !wasClassicUnlocked) {
                    Thread bgThread = new Thread(DisplayUnlockOverlay);
                    bgThread.Start();

                    classicUnlocked = true;
                    OptionScreen.unlocked[3] = true;
                }
            }
            // Reaching 20 orbs in one round arms quiff counting. The counting itself happens when
            // p1 collects a pie in a solo round.
            if (!quiffUnlocked && enemiesNumber >= 20) {
                countQuiffUnlockPoints = true;
            }
            
            // Direction is set from p1's position, after the orb's content is loaded.
            newEnemy.giveDirection(p1);
            enemies.Add(newEnemy);
            // New orbs start protected: collision code ignores orbs with drawgodmode set, and Draw
            // adds a halo sprite over them. spawntimer and countdown start Enemy's own timing.
            newEnemy.spawntimer = 120;
            newEnemy.countdown = true;
            newEnemy.drawgodmode = true;
        }

        /// <summary>
        /// Removes the orb at index number and lowers the count, so later orbs shift down one
        /// index.
        /// </summary>
        private void removeEnemy(int number) {
            enemies.Remove(enemies[number]);
            enemiesNumber--;
        }
     
        ///<summary>
        ///allows the game to initialize itself, "attempt" to obtain graphical services before the game runs, and initialize output streams
        ///</summary>
        protected override void Initialize() {

            // The sound effects load here, before base.Initialize calls LoadContent and before the
            // first Update can play them.
            ContentManager manager = new ContentManager(Services, "Content\\");
            PlayerSpawn = manager.Load<SoundEffect>(PlayerSpawnName);
            OrbDelete = manager.Load<SoundEffect>(OrbDeleteName);
            GameOver = manager.Load<SoundEffect>(GameOverName);


            base.Initialize();

            // mainPlayer still holds its default, PlayerIndex.One, at this point, since press
            // start has not run.
            previousGamePadState = GamePad.GetState(mainPlayer);
            IsMouseVisible = true;

            p1.controller = 1;
            p2.controller = 2;

            // Sign-out and storage device changes arrive as events rather than through polling,
            // and each handler may send the game back to the press-start screen.
            SignedInGamer.SignedOut += SignedInGamer_SignedOut;
            StorageDevice.DeviceChanged += StorageDevice_DeviceChanged;

        }

        ///<summary>
        ///called when graphics resources need to be loaded
        ///</summary>
        protected override void LoadContent() {
            // Every texture, font, song and sprite is loaded here. The title-safe corners, gauges
            // and overlays are then positioned from the logical screen viewport.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            //which character to use for "how to play"
            mainCurrentHtPP = OptionScreen.howToPlayPage1;

            //load video
            splashVid = Content.Load<Video>("whisper_splash1");
            splashVidPlayer = new VideoPlayer();

            safezone.LoadContent(Content, "inGame/safezone_sprite_sheet");
            // The starting source rectangle is replaced on each game-loop Draw by the strip for
            // the current colour scheme.
            safezone.Source = new Rectangle(0, 0, 800, 50);

            SplashScreen.LoadContent(Content);
            MenuScreen.LoadContent(Content);
            OptionScreen.LoadContent(Content);
            p1.LoadContent(Content);
            p2.LoadContent(Content);
            thePie.LoadContent(Content);
            Pause.LoadContent(Content);
            blanket1.LoadContent(Content);
            unlockscreen.LoadContent(Content);

            //Music init data
            songRed      = Content.Load<Song>("Audio/2_strawberry_pie");
            songBlue     = Content.Load<Song>("Audio/3_blue_magic");
            songGreen    = Content.Load<Song>("Audio/4_chernobyl");
            songClassic  = Content.Load<Song>("Audio/5_ye_olde_pie");
            songBigorb   = Content.Load<Song>("Audio/6_orbital");
            songQuiff    = Content.Load<Song>("Audio/7_hair_in_my_pie");
            songSilence  = Content.Load<Song>("Audio/8_silent_but_sweet");
            songMenu     = Content.Load<Song>("Audio/1_pie_menu");

            //Textures
            backgroundred.LoadContent(Content, "inGame/red_bg");
            backgroundblue.LoadContent(Content, "inGame/blue_bg");
            backgroundgreen.LoadContent(Content, "inGame/green_bg");
            backgroundclassic.LoadContent(Content, "inGame/classic_bg");
            backgroundbigorb.LoadContent(Content, "inGame/bigorb_bg");
            backgroundquiff.LoadContent(Content, "inGame/quiff_bg");
            backgroundsilence.LoadContent(Content, "inGame/silence_bg");
            
            stockedBlanketUI = Content.Load<Texture2D>("inGame/text/stockedblanket");
            stockedBlanketUI2 = Content.Load<Texture2D>("inGame/text/stockedblanket");

            pressStartScreen = Content.Load<Texture2D>("MainMenu/press_start");
            pressStartP2Screen = Content.Load<Texture2D>("MainMenu/multi_start");

            scoreImage.LoadContent(Content, "inGame/text/score");

            unlockOverlay.LoadContent(Content, "GUI/unlockpopup"); 
            // Popups centre on the logical screen: (768 + 32) / 2 - 87 gives 313 pixels from the
            // left, 62 from the top, drawn at half scale.
            unlockOverlay.Position = new Vector2((screen.Width + 32) / 2 - 87, 62);
            unlockOverlay.Scale = 0.5f;

            leaderboardBackground.LoadContent(Content, "highscores_bg");

            saveOverlay.LoadContent(Content, "GUI/saving_content");
            saveOverlay.Position = new Vector2((screen.Width + 32) / 2 - 87, 62);
            saveOverlay.Scale = 0.5f;

            p2PurchaseOverlay.LoadContent(Content, "inGame/p2purchase");
            p2PurchaseOverlay.Position = new Vector2((screen.Width + 32) / 2 - 87, 62);
            p2PurchaseOverlay.Scale = 0.5f;

            //background scale, new function for only one texture2d?
            backgroundred.Scale = backgroundblue.Scale = backgroundgreen.Scale = backgroundclassic.Scale = backgroundbigorb.Scale = backgroundquiff.Scale = backgroundsilence.Scale
                = leaderboardBackground.Scale = 0.5f;
            
            gameoversingle = Content.Load<Texture2D>("ingame/gameover_solo");
            gameovermulti = Content.Load<Texture2D>("ingame/gameover_multi");
            pauseBackground = Content.Load<Texture2D>("paused");
            
            topLeft.LoadContent(Content);
            // The four corner markers share one sprite, rotated 0, 90, -90 and 180 degrees, placed
            // on the corners of the logical viewport's title-safe rectangle.
            topLeft.Position = new Vector2(screen.TitleSafeArea.Left + 32, screen.TitleSafeArea.Top + 32);
            topRight.LoadContent(Content);
            topRight.Rotation = MathHelper.ToRadians(90);
            topRight.Position = new Vector2(screen.TitleSafeArea.Right, screen.TitleSafeArea.Top + 32);
            bottomLeft.LoadContent(Content);
            bottomLeft.Rotation = MathHelper.ToRadians(-90);
            bottomLeft.Position = new Vector2(screen.TitleSafeArea.Left + 32, screen.TitleSafeArea.Bottom);
            bottomRight.LoadContent(Content);
            bottomRight.Rotation = MathHelper.ToRadians(180);
            bottomRight.Position = new Vector2(screen.TitleSafeArea.Right, screen.TitleSafeArea.Bottom);

            powerupgauge.horizSize = 450; //Should equal a 900 max frame timer count
            powerupgauge.vertSize = 30;
            powerupgauge.X = 0;
            powerupgauge.LoadContent(Content, "inGame/powerupgaugespritesheet");

            // 508 is the full speed gauge width. resetGame restores it along with the sprite sheet
            // scroll point X = 102.
            speedgauge.horizSize = (510 - 2);
            speedgauge.vertSize = 100;
            speedgauge.X = 0;
            speedgauge.Y = 0;
            speedgauge.LoadContent(Content, "inGame/speedboostspritesheet");

            speedgauge2.horizSize = (510 - 2);
            speedgauge2.vertSize = 100;
            speedgauge2.X = 0;
            speedgauge2.Y = 0;
            speedgauge2.LoadContent(Content, "inGame/speedboostspritesheet");
            
            //loading orb textures
            for (int i = 0; i < enemiesNumber; i++)
            {
                // enemiesNumber is 0 during LoadContent, so this loop loads nothing; addNewEnemy
                // loads each orb's content when it creates it.
                enemies[i].LoadContent(Content);
            }
                       

            font = Content.Load<SpriteFont>("font");
            //Text positions
            fontPos.X = 50;
            fontPos.Y = 550;

            timerPos.X = 750;
            timerPos.Y = 550;

            pietimerPos.X = 750;
            pietimerPos.Y = 10;

            orbawaytimerPos.X = 50;
            orbawaytimerPos.Y = 10;

            smallsweepertimerPos.X = 325;
            smallsweepertimerPos.Y = 10;

            // The power-up gauge anchors 20 pixels below the top-right of the title-safe area.
            // Draw flips it with a negative scale so it grows leftward from there.
            powerupgauge.Position = new Vector2(screen.TitleSafeArea.Right, screen.TitleSafeArea.Top + 20);

            speedgauge.Position = new Vector2(screen.TitleSafeArea.Left + 30, screen.TitleSafeArea.Bottom - 10);
            speedgauge.animation = 0;

            speedgauge2.Position = new Vector2(screen.TitleSafeArea.Right - 150, screen.TitleSafeArea.Bottom - 10);
            speedgauge2.animation = 0;

            pickup.LoadContent(Content);
            text.LoadContent(Content);

            credits.LoadContent(Content, "piecollect_credits");

            // First two are unlocked by default
            OptionScreen.unlocked[0] = true;
            OptionScreen.unlocked[1] = true;

            // Slots 2 to 6 are the unlockable schemes, indexed like colourScheme. They start
            // locked and are set later by LoadFlags after a storage device loads, or by unlock
            // events.
            for (int i = 2; i < 7; ++i) {
                OptionScreen.unlocked[i] = false;
            }
        }

        //Unused
        protected override void UnloadContent() {
            
        }

        ///<summary>
        ///allows the game to run logic such as updating the world, checking for collisions, gathering input and playing audio
        ///</summary>
        ///<param name="gameTime">provides a snapshot of timing values used for frame rate based games</param>
        protected override void Update(GameTime gameTime) {
            // This Random serves only the pickup spawn roll; the effect roll uses the Rand field.
            Random rand = new Random();

            lastMediaState = MediaPlayer.State;

            // One case per gameState value. Each case polls pads, keeps its music going and sets
            // gameState to move on, and Draw renders the new state on the next frame.
            switch (gameState) {
                case -2: { //MultiplayerOption screen
                    // On entry the menu track starts once and playingGame clears, so a later round
                    // start switches to its scheme's track.
                    if (!playingMenu) {
                        MediaPlayer.Stop();
                        if (MediaPlayer.State.Equals(MediaState.Stopped)) {
                            MediaPlayer.Play(songMenu);
                        }
                        playingGame = false;
                        playingMenu = true;
                    }

                    if (MediaPlayer.State == MediaState.Stopped && lastMediaState == MediaState.Playing) {
                        MediaPlayer.Play(songMenu);
                    }
                    // Any pad other than mainPlayer that presses Start becomes secondPlayer and
                    // starts the round. All four checks run each frame, so if several pads press
                    // at once the last one checked wins.
                    if (mainPlayer != PlayerIndex.One) {
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed) {
                            secondPlayer = PlayerIndex.One;

                            // The claimed pad goes to p2, the pause menu and the options screen,
                            // so each polls the second player's controller.
                            p2.setSecondPlayer(secondPlayer);
                            Pause.setSecondPlayer(secondPlayer);
                            OptionScreen.setSecondPlayer(secondPlayer);

                            // Starting a round stamps roundTimeStart and places the players 40
                            // pixels either side of centre, 125 up from the bottom: (344, 443) and
                            // (424, 443) on the 768x568 screen.
                            gameState = 2;
                            roundTimeStart = DateTime.Now;

                            //sound for player(s)
                            PlayerSpawn.Play();

                            p1.Position = new Vector2(screen.Width/2 - 40, screen.Height - 125);
                            p2.Position = new Vector2(screen.Width / 2 + 40, screen.Height - 125);
                        }
                    }
                    
                    if (mainPlayer != PlayerIndex.Two) {
                        if (GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed) {
                            secondPlayer = PlayerIndex.Two;

                            p2.setSecondPlayer(secondPlayer);
                            Pause.setSecondPlayer(secondPlayer);
                            OptionScreen.setSecondPlayer(secondPlayer);

                            PlayerSpawn.Play();

                            gameState = 2;
                            roundTimeStart = DateTime.Now;

                            p1.Position = new Vector2(screen.Width / 2 - 40, screen.Height - 125);
                            p2.Position = new Vector2(screen.Width / 2 + 40, screen.Height - 125);
                        }
                    }
                    
                    if (mainPlayer != PlayerIndex.Three) {
                        if (GamePad.GetState(PlayerIndex.Three).Buttons.Start == ButtonState.Pressed) {
                            secondPlayer = PlayerIndex.Three;

                            p2.setSecondPlayer(secondPlayer);
                            Pause.setSecondPlayer(secondPlayer);
                            OptionScreen.setSecondPlayer(secondPlayer);

                            gameState = 2;
                            roundTimeStart = DateTime.Now;

                            p1.Position = new Vector2(screen.Width / 2 - 40, screen.Height - 125);
                            p2.Position = new Vector2(screen.Width / 2 + 40, screen.Height - 125);
                        }
                    }
                    if (mainPlayer != PlayerIndex.Four) {
                        if (GamePad.GetState(PlayerIndex.Four).Buttons.Start == ButtonState.Pressed) {
                            secondPlayer = PlayerIndex.Four;

                            p2.setSecondPlayer(secondPlayer);
                            Pause.setSecondPlayer(secondPlayer);
                            OptionScreen.setSecondPlayer(secondPlayer);

                            gameState = 2;
                            roundTimeStart = DateTime.Now;

                            p1.Position = new Vector2(screen.Width / 2 - 40, screen.Height - 125);
                            p2.Position = new Vector2(screen.Width / 2 + 40, screen.Height - 125);
                        }
                    }

                    // B on the main pad backs out to the menu without a second player.
                    if (GamePad.GetState(mainPlayer).Buttons.B == ButtonState.Pressed) {
                        gameState = 1;
                    }

                    break;
                }

                case -1: {//press start screen
                    // Shows the sign-in guide with up to four panes, signing in locally or online.
                    // signedIn is set at once so the guide is not requested again on every frame
                    // while it is open.
                    if (!signedIn && !Guide.IsVisible) {
                        //go sign in
                        Guide.ShowSignIn(4, false);
                        signedIn = true;
                    }

                    if (!playingMenu) {
                        MediaPlayer.Stop();
                        if (MediaPlayer.State.Equals(MediaState.Stopped)) {
                            MediaPlayer.Play(songMenu);
                        }
                        playingGame = false;
                        playingMenu = true;
                    }

                    if (MediaPlayer.State == MediaState.Stopped && lastMediaState == MediaState.Playing) {
                        MediaPlayer.Play(songMenu);
                    }

                    // With no signed-in gamers left, signedIn clears so the guide is shown again
                    // next frame.
                    if (signedIn) {
                        bool signedInGamersExist = true;
                        if (SignedInGamer.SignedInGamers.Count == 0) {
                            signedInGamersExist = false;
                            signedIn = false;
                        }

                        if (signedInGamersExist) {
                            // The first signed-in gamer whose pad presses Start becomes mainGamer
                            // and mainPlayer. That index goes to every screen that polls the main
                            // pad, and the menu's previous pad state is seeded with this frame's
                            // state.
                            for (int i = 0; i < SignedInGamer.SignedInGamers.Count; i++) {
                                SignedInGamer foundGamer = SignedInGamer.SignedInGamers[i];
                                if (!(foundGamer == null)) {
                                    if (GamePad.GetState(foundGamer.PlayerIndex).Buttons.Start == ButtonState.Pressed) {
                                        mainGamer = foundGamer;
                                        mainPlayer = foundGamer.PlayerIndex;

                                        OptionScreen.setMainPlayer(mainPlayer, true);
                                        Pause.setMainPlayer(mainPlayer, true);
                                        MenuScreen.setMainPlayer(mainPlayer);
                                        MenuScreen.oldPadOne = GamePad.GetState(mainPlayer);
                                        p1.setMainPlayer(mainPlayer);
                                        gameState = 1;
                                        // Leaves the gamer loop once a pad has claimed control.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;
                }

                case 0: {//splash screen
                    // The splash stays up until SplashScreen.nextState() returns 1, then moves to
                    // press start.
                    SplashScreen.Update(gameTime);//splash content updater
                    // When the splash exits, the video stops and each pad's Start state at that
                    // moment is recorded.
                    if (SplashScreen.flagToExit) {
                        splashVidPlayer.Stop();
                        lastOne = SplashScreen.splashPadOne.Buttons.Start == ButtonState.Pressed;
                        lastTwo = SplashScreen.splashPadTwo.Buttons.Start == ButtonState.Pressed;
                        lastThree = SplashScreen.splashPadThree.Buttons.Start == ButtonState.Pressed;
                        lastFour = SplashScreen.splashPadFour.Buttons.Start == ButtonState.Pressed;
                    }
                    
                    // Starts the video whenever the player is stopped, which on the first splash
                    // frame starts it; looping is off, so each start plays through once.
                    if (splashVidPlayer.State == MediaState.Stopped) {
                        splashVidPlayer.IsLooped = false;
                        splashVidPlayer.Play(splashVid);
                    }

                    if (SplashScreen.nextState() == 1) {
                        gameState = -1;
                    }

                    break;
                }

                case 1: {//beginning Menu
                    // The storage selector opens once and only while the window is active.
                    // GetDevice receives the result later as the Guide callback and loads or
                    // creates the save.
                    if (triggerFirstSave && IsActive) {
                        device = null;
                        stateObj = "GetDevice for Player One";
                        Guide.BeginShowStorageDeviceSelector(mainPlayer, GetDevice, stateObj);
                        triggerFirstSave = false;
                    }
                    if (!playingMenu) {
                        MediaPlayer.Stop();
                        if (MediaPlayer.State.Equals(MediaState.Stopped)) {
                            MediaPlayer.Play(songMenu);
                        }
                        playingGame = false;
                        playingMenu = true;
                    }

                    if (MediaPlayer.State == MediaState.Stopped && lastMediaState == MediaState.Playing) {
                        MediaPlayer.Play(songMenu);
                    }

                    MenuScreen.Update(gameTime);

                    // MenuScreen.nextState(): 1 start (gametype 1 goes to the join screen first),
                    // 2 options, 3 credits, 4 leaderboard, 5 unlockables, 6 exit.
                    if (MenuScreen.nextState() == 1) {
                        if (MenuScreen.gametype == 1) {
                            gameState = -2;
                        }
                        else {
                            gameState = 2;
                            roundTimeStart = DateTime.Now;

                            p1.Position = new Vector2(screen.Width / 2 - 40, screen.Height - 125);
                            p2.Position = new Vector2(screen.Width / 2 + 40, screen.Height - 125);
                            PlayerSpawn.Play();
                        }
                    }
                    else if (MenuScreen.nextState() == 2) {//change to Option Screen
                        // prevGameState 1 tells the options screen to return to the menu, keep the
                        // menu track and not count paused time.
                        prevGameState = 1;
                        gameState = 4;
                    }
                    else if (MenuScreen.nextState() == 3) {//change to credits screen
                        beginViewingCredits = DateTime.Now;
                        gameState = 5;
                    }
                    else if (MenuScreen.nextState() == 4) {//change to leaderboard screen
                        gameState = 7;
                    }
                    else if (MenuScreen.nextState() == 5) {//change to unlockables screen
                        // In trial mode the unlockables entry opens the marketplace. For a gamer
                        // without purchase rights it instead returns to press start so a different
                        // gamer can sign in.
                        if (Guide.IsTrialMode) {
                            if (mainGamer.Privileges.AllowPurchaseContent) {
                                Guide.ShowMarketplace(mainPlayer);
                            }
                            else {
                                signedIn = false;
                                gameState = -1;
                            }
                        }
                        else {
                            prevGameState = 1;
                            gameState = 6;
                        }
                    }
                    else if (MenuScreen.nextState() == 6) {//Exit experience
                        //Before exiting, ensure that data has been saved
                        do {
                        }while (saveInProgress);
                        // The empty loop before this spins until saveInProgress clears, so exiting
                        // waits for a running save or load to finish writing.
                        Exit();
                    }
                }
                break;
            // One frame of a round: music, then while unpaused the input, blanket deploy,
            // movement, pause test, effect timers, pie and pickup collection, orb collisions,
            // safe-zone time and effect application, in that order.
            case 2: {//game loop
                // On entering a round, the track for the chosen scheme starts once. Schemes
                // outside 0 to 6 fall back to the red track.
                if (!playingGame) {
                    MediaPlayer.Stop();
                    playingMenu = false;
                    playingGame = true;
                    switch (OptionScreen.colourScheme) {
                        case 0:
                            MediaPlayer.Play(songRed);
                            break;
                        case 1:
                            MediaPlayer.Play(songBlue);
                            break;
                        case 2:
                            MediaPlayer.Play(songGreen);
                            break;
                        case 3:
                            MediaPlayer.Play(songClassic);
                            break;
                        case 4:
                            MediaPlayer.Play(songQuiff);
                            break;
                        case 5:
                            MediaPlayer.Play(songBigorb);
                            break;
                        case 6:
                            MediaPlayer.Play(songSilence);
                            break;
                        default:
                            MediaPlayer.Play(songRed);
                            break;
                    }
                }

                // Starts the scheme's track again when the player is found stopped, with the same
                // scheme-to-song mapping as on entry.
                if (MediaPlayer.State == MediaState.Stopped && lastMediaState == MediaState.Playing) {
                    switch (OptionScreen.colourScheme) {
                        case 0:
                            MediaPlayer.Play(songRed);
                            break;
                        case 1:
                            MediaPlayer.Play(songBlue);
                            break;
                        case 2:
                            MediaPlayer.Play(songGreen);
                            break;
                        case 3:
                            MediaPlayer.Play(songClassic);
                            break;
                        case 4:
                            MediaPlayer.Play(songQuiff);
                            break;
                        case 5:
                            MediaPlayer.Play(songBigorb);
                            break;
                        case 6:
                            MediaPlayer.Play(songSilence);
                            break;
                        default:
                            MediaPlayer.Play(songRed);
                            break;
                    }
                }
                if (!gamepaused) {
                    // Player input and movement freeze while the blanket is animating; the
                    // blanket, gauges and the rest of the frame still run.
                    if (!blanket1.animate) {
                        // Deploy flags clear at the start of each unfrozen frame, so a press
                        // counts only for the frame that sets it and the effector reads it later
                        // in that same frame.
                        pressedDeploy = false;
                        pressedDeploy2 = false;
                        p1.controls(OptionScreen, gameTime);

                        if (MenuScreen.gametype == 1) {
                            p2.controls(OptionScreen, gameTime);
                        }

                        // A manual deploy needs Y on the main pad, deployBlanket returning 1, no
                        // effect running and exactly one blanket in stock. It queues effect 5 for
                        // p1 and hides any pickup.
                        if (!pressedDeploy && !effectactive) {
                            if (GamePad.GetState(mainPlayer).Buttons.Y == ButtonState.Pressed && p1.deployBlanket(OptionScreen) == 1) {
                                if (numberBlankets == 1) {
                                    effectnum = 5;
                                    effecting = true;
                                    effectactive = true;
                                    pressedDeploy = true;
                                    doPickup = false;
                                    whoeffect = 1; 
                                }
                            }
                        }

                        if (MenuScreen.gametype == 1) {
                            if (!pressedDeploy2 && !effectactive) {
                                // For p2 the manual mode is read from OptionScreen.blanketScheme2
                                // directly, with the same stock and no-effect conditions.
                                if (GamePad.GetState(secondPlayer).Buttons.Y == ButtonState.Pressed && OptionScreen.blanketScheme2 == 1) {
                                    if (numberBlankets2 == 1) {
                                        effectnum = 5;
                                        effecting = true;
                                        effectactive = true;
                                        pressedDeploy2 = true;
                                        doPickup = false;
                                        whoeffect = 2;
                                    }
                                }
                            }
                        }

                        // Both players update even in solo rounds; p2's input and collisions above
                        // and below are gated on gametype.
                        p1.Update(gameTime);
                        p2.Update(gameTime);
                    }
                    // The blanket and gauges update every unpaused frame, including frames where
                    // player input is frozen for the blanket.
                    blanket1.Update(gameTime);
                    powerupgauge.Update(gameTime);
                    speedgauge.Update(gameTime);
                    speedgauge2.Update(gameTime);

                    p1.handleSpeedgauge(speedgauge);
                    p2.handleSpeedgauge(speedgauge2);
                            
                    // Pauses on Start from the main pad, on the Guide being open, on the main pad
                    // disconnecting, or on Start from the second pad in two-player mode. The pause
                    // cursor goes back to its first item.
                    if (GamePad.GetState(mainPlayer).Buttons.Start == ButtonState.Pressed || Guide.IsVisible || !GamePad.GetState(mainPlayer).IsConnected || (MenuScreen.gametype == 1 && GamePad.GetState(secondPlayer).Buttons.Start == ButtonState.Pressed)) {
                        Pause.cursorindex = 0;
                        gamepaused = true;
                    }

                    p1.collisions(screen);

                    if (MenuScreen.gametype == 1) {
                        p2.collisions(screen);
                    }
                    thePie.Update(gameTime);

                    // Timers run only while effectactive is set, one frame per Update. For example
                    // bigpietimer falls from 900 to 0 in 900 frames, about 15 seconds.
                    if (effectactive) {
                        if (orbawayeffect) {
                            orbawaytimer--;
                        }
                        if (bigpieeffect) {
                            bigpietimer--;
                        }
                        if (scoreupeffect) {
                            scoreuptimer--;
                        }
                        if (smallsweepereffect) {
                            smallsweepertimer--;
                        }
                        if (picniceffect) {
                            picniceffecttimer--;
                        }
                    }

                    // An expired timer is held at 0 and the owner's deffector runs every frame
                    // until that deffector refills the timer, which lets gradual undo steps
                    // finish.
                    if (bigpietimer <= 0) {
                        bigpietimer = 0;
                        if (whoeffect == 1) {
                            p1deffector(1);
                        }
                        else if (whoeffect == 2) {
                            p2deffector(1);
                        }
                    }
                    if (smallsweepertimer <= 0) {
                        smallsweepertimer = 0;
                        if (whoeffect == 1) {
                            p1deffector(2);
                        }
                        else if (whoeffect == 2) {
                            p2deffector(2);
                        }
                    }
                    // Score-up has a 1-frame timer: the frame after the bonus, it reaches 0 and
                    // the deffector ends the effect and sets it back to 1.
                    if (scoreuptimer <= 0) {
                        scoreuptimer = 0;
                        if (whoeffect == 1) {
                            p1deffector(3);
                        }
                        else if (whoeffect == 2) {
                            p2deffector(3);
                        }
                    }
                    if (orbawaytimer <= 0) {
                        orbawaytimer = 0;
                        if (whoeffect == 1) {
                            p1deffector(4);
                        }
                        else if (whoeffect == 2) {
                            p2deffector(4);
                        }
                    }
                    if (picniceffecttimer <= 0) {
                        picniceffecttimer = 0;
                        if (whoeffect == 1) {
                            p1deffector(5);
                        }
                        else if (whoeffect == 2) {
                            p2deffector(5);
                        }
                    }

                    // Each frame that blanket1.x is 0 clears picniceffect. Only when blanket1.y is
                    // also 300 do effectactive and both deploy flags clear, and y is then zeroed
                    // so that reset fires once.
                    if (blanket1.x == 0) {
                        picniceffect = false;
                        if (blanket1.y == 300) {
                            effectactive = false;
                            pressedDeploy = false;
                            pressedDeploy2 = false;
                        }
                        blanket1.y = 0;
                    }
                            
                    if (doPickup) {
                        pickup.Update(gameTime);
                    }
                    // Copied from p1 each frame; it is not read elsewhere in this class.
                    haveBoosted = p1.haveBoosted;

                    //player1 pie collis
                    if (thePie.collision(p1, screen) == 1) {
                        // p1 collects the pie: +10 score and one pie counted, quiff progress, a
                        // new orb, speed meter +20, and a pickup roll when no effect runs.
                        score += 10;
                        numPiesCollected++;
                        // Quiff progress counts only in solo rounds once armed and before quiff is
                        // unlocked. Each pie adds one, unlockquiff decides whether the count is
                        // enough, and unlocking disarms the counting.
                        if (countQuiffUnlockPoints && MenuScreen.gametype == 0 && !quiffUnlocked) { 
                            piesSinceQuiffUnlock += 1;
                            quiffUnlocked = unlocks.unlockquiff(piesSinceQuiffUnlock);
                            if (quiffUnlocked) {
                                if (!wasQuiffUnlocked) {
                                    Thread bgThread = new Thread(DisplayUnlockOverlay);
                                    bgThread.Start();

                                    wasQuiffUnlocked = true;
                                    OptionScreen.unlocked[4] = true;
                                }
                                countQuiffUnlockPoints = false;
                            }
                        }

                        // Each pie adds an orb and removes the current pickup, so the roll below
                        // decides whether a new one appears.
                        addNewEnemy();
                        doPickup = false;

                        // The speed meter gains 20 and any value above 80 snaps to 100. For
                        // example 60 becomes 80, 70 becomes 90 then 100, and 85 becomes 100.
                        if (p1.speedtimer < 81) {
                            p1.speedtimer += 20;
                        }
                        if (p1.speedtimer > 80) {
                            p1.speedtimer = 100;
                        }
                        if (!effectactive) {
                            // rand.Next(10) gives 0 to 9. Values 6 to 9 place a pickup, a 4 in 10
                            // chance per pie while no effect runs.
                            spawnpickup = rand.Next(10);
                            if (doPickup) {
                                doPickup = false;
                            }
                            if (spawnpickup >= 6) {
                                // Rerolls the pickup position until it clears p1, then until it
                                // clears the pie.
                                pickup.reset(screen);
                                while (pickup.SpawncollidePlayer(p1) == 1) {
                                    pickup.reset(screen);
                                }
                                while (pickup.SpawncollidePie(thePie) == 1) {
                                    pickup.reset(screen);
                                }
                                doPickup = true;
                            }
                        }
                    }

                    //player2 pie collis
                    if (MenuScreen.gametype == 1) {
                        // p2's pie collection matches p1's but scores into score2; it adds neither
                        // to numPiesCollected nor to quiff progress.
                        if (thePie.collision(p2, screen) == 1) {
                            score2 += 10;
                            addNewEnemy();
                            doPickup = false;

                            if (p2.speedtimer < 81) {
                                p2.speedtimer += 20;
                            }
                            if (p2.speedtimer > 80) {
                                p2.speedtimer = 100;
                            }
                            if (!effectactive) {
                                spawnpickup = rand.Next(10);
                                if (doPickup) {
                                    doPickup = false;
                                }
                                if (spawnpickup >= 6) {
                                    pickup.reset(screen);
                                    while (pickup.SpawncollidePlayer(p2) == 1) {
                                        pickup.reset(screen);
                                    }
                                    while (pickup.SpawncollidePie(thePie) == 1) {
                                        pickup.reset(screen);
                                    }
                                    doPickup = true;
                                }
                            }
                        }
                    }

                    //pickup P1 and P2
                    if (doPickup) {
                        // Touching the pickup rolls an effect for that player. Rand.Next(1, 75)
                        // gives 1 to 74: 1–20 big pie, 21–40 smaller sweeper, 41–54 extra points,
                        // 55–64 orbs away, 65–74 a stocked blanket. A roll of 60, for example,
                        // gives orbs away.
                        if (pickup.collision(p1, screen) == 1) {
                            johnunlockscore++;
                            whoeffect = 1;
                            randomeffect = Rand.Next(1, 75);
                            if (randomeffect <= 20) {
                                effectnum = 1; //big pie
                            }
                            else if (randomeffect > 20 && randomeffect <= 40) {
                                effectnum = 2; //smaller sweeper size
                            }
                            else if (randomeffect > 40 && randomeffect < 55) {
                                effectnum = 3; //more points
                            }
                            else if (randomeffect >= 55 && randomeffect < 65) {
                                effectnum = 4; //orbs away
                            }
                            else {
                                // Only the blanket outcome adds to stock. The effector lays a
                                // blanket right away if stock reaches 2 or blanket mode is
                                // automatic, and otherwise keeps it for a manual deploy.
                                numberBlankets++;
                                effectnum = 5; //blanket time!
                            }
                            // Moving the pickup to (0, 0) and clearing doPickup removes it.
                            // Setting effecting makes the effector start at the end of this frame.
                            pickup.y = 0;
                            pickup.x = 0;
                            effecting = true;
                            doPickup = false;
                            numPowerUps++;
                        }

                        if (MenuScreen.gametype == 1) {
                            if (pickup.collision(p2, screen) == 1) {
                                whoeffect = 2;
                                randomeffect = Rand.Next(1, 75);
                                if (randomeffect <= 20) {
                                    effectnum = 1; //big pie
                                }
                                else if (randomeffect > 20 && randomeffect <= 40) {
                                    effectnum = 2; //smaller sweeper size
                                }
                                else if (randomeffect > 40 && randomeffect < 55) {
                                    effectnum = 3; //more points
                                }
                                else if (randomeffect >= 55 && randomeffect < 65) {
                                    effectnum = 4; //orbs away
                                }
                                else {
                                    numberBlankets2++;
                                    effectnum = 5; //blanket time!
                                }
                                pickup.y = 0;
                                pickup.x = 0;
                                effecting = true;
                                doPickup = false;
                                numPowerUpsP2++;
                            }
                        }
                    }

                    //enemy collisions
                    for (int i = 0; i < enemiesNumber; i++) {
                        // Each orb moves and checks the screen edges, then is tested against p1,
                        // then p2 in two-player mode, then the blanket.
                        enemies[i].Update(gameTime);
                        enemies[i].collisions(screen);

                        if (enemies[i].collidePlayer(p1) == 1) {
                            pressedDeploy = false;
                            pressedDeploy2 = false;
                            // Orbs still in spawn protection are ignored. With orb-away active,
                            // touching an orb removes it for +1 and leaves the loop for this
                            // frame, since the list has just shrunk.
                            if (!enemies[i].drawgodmode) {
                                if (orbawayeffect) {
                                    enemies.Remove(enemies[i]);
                                    enemiesNumber--;
                                    score++;
                                    orbsdestroyed++;
                                    OrbDelete.Play();
                                    break;
                                }
                                
                                // Without orb-away the touch ends the round: the orb moves
                                // elsewhere, the player's position is kept, the game-over sound
                                // plays and roundTimeEnd fixes the round length.
                                enemies[i].assignNewPosition(screen);
                                playerThatDiedPosition = p1.Position;
                                gameState = 3; //gameover
                                GameOver.Play();
                                roundTimeEnd = DateTime.Now;
                            }
                        }

                        if (MenuScreen.gametype == 1) {
                            if (enemies[i].collidePlayer(p2) == 1) {
                                pressedDeploy = false;
                                pressedDeploy2 = false;
                                if (!enemies[i].drawgodmode) {
                                    if (orbawayeffect) {
                                        enemies.Remove(enemies[i]);
                                        enemiesNumber--;
                                        // In two-player mode, orbs p2 destroys add to score2 and
                                        // orbsdestroyed2.
                                        score2++;
                                        orbsdestroyed2++;
                                        OrbDelete.Play();
                                        break;
                                    }
                                    
                                    enemies[i].assignNewPosition(screen);
                                    playerThatDiedPosition = p2.Position;
                                    gameState = 3; //gameover
                                    GameOver.Play();
                                    roundTimeEnd = DateTime.Now;
                                }
                            }
                        }
                        // Orbs touching an active blanket turn around.
                        if (picniceffect && enemies[i].collideBlanket(blanket1) == 1) {
                            enemies[i].reverse();
                        }
                    }
                    //text Boost P1 or P2
                    text.Update(gameTime);

                    //End of gameflow parameters
                    if (p1.Position.Y > safezone.Position.Y)
                    {
                        // Safe time adds this frame's milliseconds while the player's Y is below
                        // the safe zone's top edge, which Draw places 90 pixels above the
                        // title-safe bottom.
                        timeinSafe1 += gameTime.ElapsedGameTime.Milliseconds;
                    }
                    if (p2.Position.Y > safezone.Position.Y)
                    {
                        timeinSafe2 += gameTime.ElapsedGameTime.Milliseconds;
                    }

                    // Applies the pending effect for its owner once per frame until the effector
                    // clears effecting.
                    if (effecting) {
                        if (whoeffect == 1) {
                            p1effector(0);
                        }
                        else if (whoeffect == 2) {
                            p2effector(0);
                        }
                    }
                }
                else {
                   
                    // Paused frames add to timeSpentPaused. Pause.nextState() then picks 1
                    // options, 2 main menu, 3 restart, 4 buy or unlockables, or 5 the P2 purchase
                    // popup.
                    Pause.Update(gameTime);
                    timeSpentPaused += gameTime.ElapsedGameTime.Milliseconds;

                    switch (Pause.nextState()) {
                        case 1: {//options menu
                                prevGameState = 2;
                                gameState = 4;
                                break;
                            }
                        case 2: {//back to main menu
                                // roundTimeEnd is set before resetGame records and ends the round,
                                // so that Start Game on the menu begins a new, unpaused round.
                                roundTimeEnd = DateTime.Now; //Need to reset this for pause accounting
                                resetGame();
                                gameState = 1;
                                break;
                            }
                        case 3: {//restart game
                                roundTimeEnd = DateTime.Now;
                                // resetGame leaves gameState at 0, so each caller sets the state
                                // it wants afterwards; here the round restarts with a new start
                                // time.
                                resetGame();
                                roundTimeStart = DateTime.Now;
                                gameState = 2;
                                break;
                            }
                        case 4: {//buy full game
                                if (Guide.IsTrialMode) {
                                    if (mainGamer.Privileges.AllowPurchaseContent) {
                                        Guide.ShowMarketplace(mainPlayer);
                                    }
                                    else {
                                        signedIn = false;
                                        gameState = -1;
                                    }
                                }
                                else {
                                    gameState = 6;
                                    prevGameState = 2;
                                }
                                break;
                            }
                        case 5: {//buy full game for player 2
                                if (Guide.IsTrialMode) {
                                    // Shows the P2 purchase popup for four seconds on its own
                                    // thread while the pause menu stays open.
                                    new Thread(DisplayP2PurchaseOverlay).Start();
                                }
                                else {
                                    gameState = 6;
                                    prevGameState = 2;
                                }
                                break;
                            }
                        case 0:
                            break;
                        default:
                            break;

                    }
                    // A result of 1 from Pause.Update resumes play.
                    if (Pause.Update(gameTime) == 1) {
                        gamepaused = false;
                    }
                }
               
            }
                break;
            case 3: {
                    if (MediaPlayer.State == MediaState.Stopped && lastMediaState == MediaState.Playing) {
                        switch (OptionScreen.colourScheme) {
                            case 0:
                                MediaPlayer.Play(songRed);
                                break;
                            case 1:
                                MediaPlayer.Play(songBlue);
                                break;
                            case 2:
                                MediaPlayer.Play(songGreen);
                                break;
                            case 3:
                                MediaPlayer.Play(songClassic);
                                break;
                            case 4:
                                MediaPlayer.Play(songQuiff);
                                break;
                            case 5:
                                MediaPlayer.Play(songBigorb);
                                break;
                            case 6:
                                MediaPlayer.Play(songSilence);
                                break;
                            default:
                                MediaPlayer.Play(songRed);
                                break;
                        }
                    }

                    if (!highScoreChecked) {
                        // The high-score check runs once per game over, and only for solo,
                        // non-trial games with a leaderboard, which only a storage device loads.
                        // The score is first tested with the name "test" and the final false
                        // argument, and the real name is entered later in GetTextFromPlayer.
                        if (!Guide.IsTrialMode && MenuScreen.gametype != 1 && leaderboard != null && leaderboard.enterNewScore(score, "test", false)) {
                            if (!Guide.IsVisible) {
                                string message = "Enter Initials";
                                string description = "You got a High Score!\nPlease enter your initials (up to 3 characters):";
                                string defaultText = "";

                                stateObj = "GetText for Input PlayerOne";
                                // The typed initials come back later through GetTextFromPlayer.
                                Guide.BeginShowKeyboardInput(mainPlayer, message, description, defaultText, GetTextFromPlayer, stateObj);
                                newHighScore = score;
                            }
                        }

                        // Set whether or not the keyboard opened, so if the Guide was busy this
                        // game over gets no prompt.
                        highScoreChecked = true;
                    }

                    //unlockables
                    if (MenuScreen.gametype == 1 && unlocks.unlockgreen(score + score2)) {
                        // Green unlocks from the two players' combined score. The test repeats
                        // each game-over frame, but the overlay and options slot are set once.
                        greenUnlocked = true;
                        if (!wasGreenUnlocked) {
                            Thread bgThread = new Thread(DisplayUnlockOverlay);
                            bgThread.Start();

                            wasGreenUnlocked = true;
                            OptionScreen.unlocked[2] = true;
                        }
                    }
                    //Back to menu
                    // B returns to the menu and A restarts. Both paths go through resetGame, which
                    // records this round's stats and starts a background save.
                    if (GamePad.GetState(mainPlayer).Buttons.B == ButtonState.Pressed || GamePad.GetState(secondPlayer).Buttons.B == ButtonState.Pressed) {
                        // B or A on either pad acts. In solo, secondPlayer still defaults to pad
                        // one, so pad one's buttons also count.
                        resetGame();
                        gameState = 1;
                    }

                    //Restart game
                    if (GamePad.GetState(mainPlayer).Buttons.A == ButtonState.Pressed || GamePad.GetState(secondPlayer).Buttons.A == ButtonState.Pressed) {
                        // Restarting stamps a new round start time and plays the spawn sound
                        // before play resumes.
                        resetGame();
                        roundTimeStart = DateTime.Now;
                        PlayerSpawn.Play();
                        gameState = 2;
                    }
                }
                break;
            case 4: {
                    // The options track follows prevGameState: the scheme's song when opened from
                    // a round, the menu song from the menu. changeMusic from the options screen
                    // forces a replay so a new scheme's song is heard at once.
                    if ((MediaPlayer.State == MediaState.Stopped && lastMediaState == MediaState.Playing) || OptionScreen.changeMusic) {
                        OptionScreen.changeMusic = false;
                        Song songOption = songMenu;
                        switch (prevGameState) {
                            case 2:
                                switch (OptionScreen.colourScheme) {
                                    case 0:
                                        songOption = songRed;
                                        break;
                                    case 1:
                                        songOption = songBlue;
                                        break;
                                    case 2:
                                        songOption = songGreen;
                                        break;
                                    case 3:
                                        songOption = songClassic;
                                        break;
                                    case 4:
                                        songOption = songQuiff;
                                        break;
                                    case 5:
                                        songOption = songBigorb;
                                        break;
                                    case 6:
                                        songOption = songSilence;
                                        break;
                                    default:
                                        songOption = songRed;
                                        break;
                                }
                                break;
                            case 1:
                                songOption = songMenu;
                                break;
                            default:
                                break;
                        }
                        MediaPlayer.Play(songOption);
                    }

                    GraphicsDevice.Clear(Color.Black);

                    OptionScreen.Update(gameTime); 
                    // Options opened from a paused round count as paused time, so they do not
                    // lengthen the round.
                    if (prevGameState == 2) {
                        timeSpentPaused += gameTime.ElapsedGameTime.Milliseconds;
                    }

                    // Each pad latches B on press and acts on release. Release resets the options
                    // cursor to its first entry and returns to prevGameState.
                    if (GamePad.GetState(mainPlayer).Buttons.B == ButtonState.Pressed) {
                        buttonWasPressed = true;
                    }
                    if (GamePad.GetState(secondPlayer).Buttons.B == ButtonState.Pressed) {
                        buttonWasPressed2 = true;
                    }

                    if (GamePad.GetState(mainPlayer).Buttons.B == ButtonState.Released && buttonWasPressed) {
                        OptionScreen.cursorindex = 0;
                        OptionScreen.cursor.Position = OptionScreen.cursorPos[0];
                        gameState = prevGameState;
                        buttonWasPressed = false;
                    }
                    if (GamePad.GetState(secondPlayer).Buttons.B == ButtonState.Released && buttonWasPressed2) {
                        OptionScreen.cursorindex = 0;
                        OptionScreen.cursor.Position = OptionScreen.cursorPos[0];
                        gameState = prevGameState;
                        buttonWasPressed2 = false;
                    }
                }
                break;
            case 5: {
                    if (MediaPlayer.State == MediaState.Stopped && lastMediaState == MediaState.Playing) {
                        MediaPlayer.Play(songMenu);
                    }
                    // The silence unlock tests the Seconds component of time spent on the credits,
                    // a value from 0 to 59.
                    if (!silenceUnlocked) {
                        TimeSpan viewingTime = DateTime.Now - beginViewingCredits;
                        silenceUnlocked = unlocks.unlocksilence(viewingTime.Seconds);
                        if (silenceUnlocked && !wasSilenceUnlocked) {
                            // A save starts at once alongside the overlay thread; the overlay
                            // waits while saveInProgress is set.
                            Thread saveFileWriteThread = new Thread(SaveNewScores);
                            saveFileWriteThread.Start();

                            Thread bgThread = new Thread(DisplayUnlockOverlay);
                            bgThread.Start();

                            wasSilenceUnlocked = true;
                            OptionScreen.unlocked[6] = true;
                        }
                    }

                    GraphicsDevice.Clear(Color.Black);

                    if (GamePad.GetState(mainPlayer).Buttons.B == ButtonState.Pressed) {
                        gameState = 1;
                    }

                    if (GamePad.GetState(secondPlayer).Buttons.B == ButtonState.Pressed) {
                        gameState = 1;
                    }
                }
                break;
            case 6: {
                    
                    // Unlockables choose music like options do: the scheme's track when opened
                    // from a round, the menu track from the menu.
                    if (MediaPlayer.State == MediaState.Stopped && lastMediaState == MediaState.Playing) {
                        Song songOption = songMenu;
                        if (prevGameState == 2) {
                            switch (OptionScreen.colourScheme) {
                                case 0:
                                    songOption = songRed;
                                    break;
                                case 1:
                                    songOption = songBlue;
                                    break;
                                case 2:
                                    songOption = songGreen;
                                    break;
                                case 3:
                                    songOption = songClassic;
                                    break;
                                case 4:
                                    songOption = songQuiff;
                                    break;
                                case 5:
                                    songOption = songBigorb;
                                    break;
                                case 6:
                                    songOption = songSilence;
                                    break;
                                default:
                                    songOption = songRed;
                                    break;
                            }
                        }
                        if (prevGameState == 1) {
                            songOption = songMenu;
                        }
                        
                        MediaPlayer.Play(songOption);
                    }
                    // Time here counts as paused when the screen was opened from a round.
                    if (prevGameState == 2) {
                        timeSpentPaused += gameTime.ElapsedGameTime.Milliseconds;
                    }

                    GraphicsDevice.Clear(Color.Black);

                    // Same press-then-release latch as options, returning to prevGameState.
                    if (GamePad.GetState(mainPlayer).Buttons.B == ButtonState.Pressed) {
                        buttonWasPressed = true;
                    }
                    if (GamePad.GetState(secondPlayer).Buttons.B == ButtonState.Pressed) {
                        buttonWasPressed2 = true;
                    }

                    if (GamePad.GetState(mainPlayer).Buttons.B == ButtonState.Released && buttonWasPressed) {
                        gameState = prevGameState;
                        buttonWasPressed = false;
                    }
                    if (GamePad.GetState(secondPlayer).Buttons.B == ButtonState.Released && buttonWasPressed2) {
                        gameState = prevGameState;
                        buttonWasPressed2 = false;
                    }
                }
                break;
            case 7: {
                    // B on either pad returns from the leaderboard to the menu.
                    if (GamePad.GetState(mainPlayer).Buttons.B == ButtonState.Pressed) {
                        gameState = 1;
                    }

                    if (GamePad.GetState(secondPlayer).Buttons.B == ButtonState.Pressed) {
                        gameState = 1;
                    }

                }
                break;
        }
        lastMediaState = MediaPlayer.State;
        base.Update(gameTime);
    }

    ///<summary>
    ///This handles what gets drawn to screen
    ///</summary>
    ///<param name="gameTime">provides a snapshot of timing values used for frame rate based games</param>
    protected override void Draw(GameTime gameTime) {
            // One SpriteBatch pass per frame: the state's screen first, then the saving, unlock
            // and P2 purchase overlays on top, then End.
            spriteBatch.Begin();

            switch (gameState) {
                case -2: {//multiplayerOption Screen
                    GraphicsDevice.Clear(Color.Black);
                    // Full-screen art is drawn at 0.5 scale from the top-left corner.
                    spriteBatch.Draw(pressStartP2Screen, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                    break;
                }
                case -1: {//press start screen
                    GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Draw(pressStartScreen, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                    break;
                }
                case 0: {//splash screen
                    GraphicsDevice.Clear(Color.Black);
                    // videoTexture keeps the last frame fetched, so after playback stops the final
                    // frame stays on screen.
                    if (splashVidPlayer.State != MediaState.Stopped) {
                        videoTexture = splashVidPlayer.GetTexture();
                    }
                    Rectangle screenRectangle = new Rectangle(GraphicsDevice.Viewport.X, GraphicsDevice.Viewport.Y, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                    if (videoTexture != null) {
                        spriteBatch.Draw(videoTexture, screenRectangle, Color.White);
                    }
                    break;
                }
                case 1: {//menu screen
                    GraphicsDevice.Clear(Color.Black);
                    MenuScreen.Scale = 0.5f;
                    MenuScreen.Position = Vector2.Zero;
                    // The menu art source is 1600x1200 drawn at 0.5, filling 800x600.
                    MenuScreen.Source = new Rectangle(0, 0, 1600, 1200);
                    MenuScreen.Draw(spriteBatch);
                    MenuScreen.start.Scale = 0.8f;
                    MenuScreen.start.Draw(spriteBatch);
                    MenuScreen.options.Scale = 0.8f;
                    MenuScreen.options.Draw(spriteBatch);
                    MenuScreen.credits.Scale = 0.8f;
                    MenuScreen.credits.Draw(spriteBatch);

                    // Trial mode shows the buy entry and greyed multiplayer and leaderboard
                    // entries. The full game shows unlockables and the live entries instead.
                    if (Guide.IsTrialMode) {
                        MenuScreen.fullgame.Scale = 0.8f;
                        MenuScreen.fullgame.Draw(spriteBatch);
                        MenuScreen.startmultigrey.Scale = 0.8f;
                        MenuScreen.startmultigrey.Draw(spriteBatch);
                        MenuScreen.leaderboardgrey.Scale = 0.8f;
                        MenuScreen.leaderboardgrey.Draw(spriteBatch);
                    }
                    else {
                        MenuScreen.unlockables.Scale = 0.8f;
                        MenuScreen.unlockables.Draw(spriteBatch);
                        MenuScreen.startmulti.Scale = 0.8f;
                        MenuScreen.startmulti.Draw(spriteBatch);
                        MenuScreen.leaderboard.Scale = 0.8f;
                        MenuScreen.leaderboard.Draw(spriteBatch);
                    }
                    MenuScreen.exit.Scale = 0.8f;
                    MenuScreen.exit.Draw(spriteBatch);

                    MenuScreen.cursor.Scale = 0.5f;
                    MenuScreen.cursor.Draw(spriteBatch);
                    break;
                }
                case 2: {//game loop

                    GraphicsDevice.Clear(Color.Black);

                    // A scheme outside 0 to 6 draws no background.
                    switch (OptionScreen.colourScheme) {
                        case 0: //red
                            backgroundred.Draw(spriteBatch);
                            break;
                        case 1:
                            backgroundblue.Draw(spriteBatch);
                            break;
                        case 2:
                            backgroundgreen.Draw(spriteBatch);
                            break;
                        case 3:
                            backgroundclassic.Draw(spriteBatch);
                            break;
                        case 4:
                            backgroundquiff.Draw(spriteBatch);
                            break;
                        case 5:
                            backgroundbigorb.Draw(spriteBatch);
                            break;
                        case 6:
                            backgroundsilence.Draw(spriteBatch);
                            break;
                    }
                    //DEBUG rect
                    if (DEBUG)
                    {
                        // Debug view of p1's spawn-safe rectangle; DEBUG is not assigned in this
                        // class, so it keeps the default false.
                        p1.spawnrect.Draw(spriteBatch);
                    }

                    if (picniceffect) {
                        blanket1.Draw(spriteBatch);
                    }

                    // The safe zone band is placed here each frame, and Update's safe-time test
                    // reads this Y. The sheet holds one 70-pixel strip per scheme, 100 pixels
                    // apart: quiff at 500, bigorb at 400, silence at 600.
                    safezone.Position.X = screen.TitleSafeArea.Left;
                    safezone.Position.Y = screen.TitleSafeArea.Bottom - 90;
                    switch (OptionScreen.colourScheme) {
                        case 0:
                            safezone.Source = new Rectangle(0, 0, screen.TitleSafeArea.Right-screen.TitleSafeArea.Left+32, 70);
                            break;
                        case 1:
                            safezone.Source = new Rectangle(0, 100, screen.TitleSafeArea.Right - screen.TitleSafeArea.Left + 32, 70);
                            break;
                        case 2:
                            safezone.Source = new Rectangle(0, 200, screen.TitleSafeArea.Right - screen.TitleSafeArea.Left + 32, 70);
                            break;
                        case 3:
                            safezone.Source = new Rectangle(0, 300, screen.TitleSafeArea.Right - screen.TitleSafeArea.Left + 32, 70);
                            break;
                        case 4:
                            safezone.Source = new Rectangle(0, 500, screen.TitleSafeArea.Right - screen.TitleSafeArea.Left + 32, 70);
                            break;
                        case 5:
                            safezone.Source = new Rectangle(0, 400, screen.TitleSafeArea.Right - screen.TitleSafeArea.Left + 32, 70);
                            break;
                        case 6:
                            safezone.Source = new Rectangle(0, 600, screen.TitleSafeArea.Right - screen.TitleSafeArea.Left + 32, 70);
                            break;
                    }
                    safezone.Draw(spriteBatch);

                    // The orb-away sprite belongs to whichever player owns the effect.
                    if (orbawayeffect) {
                        if (whoeffect == 1) {
                            p1.OrbAway.Draw(spriteBatch);
                        }
                        else if (whoeffect == 2) {
                            p2.OrbAway.Draw(spriteBatch);
                        }
                    }

                    p1.Draw(spriteBatch);
                    if (MenuScreen.gametype == 1) {
                        p2.Draw(spriteBatch);
                    }

                    if (doPickup) {
                        pickup.Draw(spriteBatch);
                    }
                    // At most one popup shows at a time, tested in the order points, pie, small,
                    // orb, blanket. Each is placed beside the owning player, starts text's
                    // counter, and turns itself off when the counter reaches 750.
                    if (text.drawPoints) {
                        text.points.Scale = 0.3f;

                        if (whoeffect == 1) {
                            // Any whoeffect other than 1 places the popup by p2.
                            text.points.Position.X = p1.Position.X - (p1.Size.Width / 2);
                            text.points.Position.Y = p1.Position.Y - (p1.Size.Height / 2);
                        }
                        else {
                            text.points.Position.X = p2.Position.X - (p2.Size.Width / 2);
                            text.points.Position.Y = p2.Position.Y - (p2.Size.Height / 2);
                        }

                        text.points.Draw(spriteBatch);
                        text.startCounter = true;
                        if (text.counter >= 750) {
                            text.textID = 0;
                            text.counter = 0;
                            text.startCounter = false;
                            text.drawPoints = false;
                        }
                    }
                    else if (text.drawPie) {
                        text.pie.Scale = 0.3f;

                        if (whoeffect == 1) {
                            text.pie.Position.X = p1.Position.X - 10;
                            text.pie.Position.Y = p1.Position.Y - (p1.Size.Height / 2);
                        }
                        else {
                            text.pie.Position.X = p2.Position.X - 10;
                            text.pie.Position.Y = p2.Position.Y - (p2.Size.Height / 2);
                        }

                        text.pie.Draw(spriteBatch);
                        text.startCounter = true;
                        if (text.counter >= 750) {
                            text.textID = 0;
                            text.counter = 0;
                            text.startCounter = false;
                            text.drawPie = false;
                        }
                    }
                    else if (text.drawSmall) {
                        text.small.Scale = 0.3f;

                        if (whoeffect == 1) {
                            text.small.Position.X = p1.Position.X - p1.Size.Width;
                            text.small.Position.Y = p1.Position.Y - (p1.Size.Height / 2);
                        }
                        else {
                            text.small.Position.X = p2.Position.X - p2.Size.Width;
                            text.small.Position.Y = p2.Position.Y - (p2.Size.Height / 2);
                        }

                        text.small.Draw(spriteBatch);
                        text.startCounter = true;
                        if (text.counter >= 750) {
                            text.textID = 0;
                            text.counter = 0;
                            text.startCounter = false;
                            text.drawSmall = false;
                        }
                    }
                    else if (text.drawOrb) {
                        text.orb.Scale = 0.3f;

                        if (whoeffect == 1) {
                            text.orb.Position.X = p1.Position.X - (p1.Size.Width / 2);
                            text.orb.Position.Y = p1.Position.Y - (p1.Size.Height / 2);
                        }
                        else {
                            text.orb.Position.X = p2.Position.X - (p2.Size.Width / 2);
                            text.orb.Position.Y = p2.Position.Y - (p2.Size.Height / 2);
                        }

                        text.orb.Draw(spriteBatch);
                        text.startCounter = true;
                        if (text.counter >= 750) {
                            text.textID = 0;
                            text.counter = 0;
                            text.startCounter = false;
                            text.drawOrb = false;
                        }
                    }
                    else if (text.drawBlanket) {
                        text.blanket.Scale = 0.3f;

                        if (whoeffect == 1) {
                            text.blanket.Position.X = p1.Position.X - p1.Size.Width;
                            text.blanket.Position.Y = p1.Position.Y - (p1.Size.Height / 2);
                        }
                        else {
                            text.blanket.Position.X = p2.Position.X - p2.Size.Width;
                            text.blanket.Position.Y = p2.Position.Y - (p2.Size.Height / 2);
                        }

                        text.blanket.Draw(spriteBatch);
                        text.startCounter = true;
                        if (text.counter >= 750) {
                            text.textID = 0;
                            text.counter = 0;
                            text.startCounter = false;
                            text.drawBlanket = false;
                        }
                    }

                    thePie.Draw(spriteBatch);

                    for (int i = 0; i < enemiesNumber; i++) {
                        enemies[i].Draw(spriteBatch);
                        if (enemies[i].drawgodmode) {
                            enemies[i].orbishgodmode.Scale = 0.52f;
                            // The protective halo is drawn at 0.52 scale, 3 pixels up and left of
                            // the orb.
                            enemies[i].orbishgodmode.Position = enemies[i].Position - new Vector2(3, 3);
                            enemies[i].orbishgodmode.Draw(spriteBatch);
                        }
                    }

                    if (gamepaused) {
                        // The pause panel is centred horizontally, half the screen width less half
                        // its width plus 16, and placed 100 pixels down.
                        spriteBatch.Draw(pauseBackground, new Vector2(screen.Width / 2 - pauseBackground.Width / 2 + 16, 100), Color.White);
                        Pause.restart.Draw(spriteBatch);
                        Pause.options.Draw(spriteBatch);
                        if (Guide.IsTrialMode) {
                            Pause.fullgame.Draw(spriteBatch);
                        }
                        else {
                            Pause.unlockables.Draw(spriteBatch);
                        }
                        Pause.exit.Draw(spriteBatch);

                        Pause.cursor.Scale = 0.5f;
                        Pause.cursor.Draw(spriteBatch);
                    }

                    powerupgauge.Scale = -0.5f;//cut the length of the image in half

                    // getActiveTimer picks the timer to show. The gauge length is half the frames
                    // left, so a full 900 shows 450, the value set in LoadContent and resetGame,
                    // and no active timer shows 0.
                    if (getActiveTimer() == 1) {
                        powerupgauge.horizSize = bigpietimer / 2; //each frame is half the time used to update
                    }
                    if (getActiveTimer() == 2) {
                        powerupgauge.horizSize = smallsweepertimer / 2;
                    }
                    if (getActiveTimer() == 3) {
                        powerupgauge.horizSize = orbawaytimer / 2;
                    }
                    if (getActiveTimer() == 4) {
                        powerupgauge.horizSize = picniceffecttimer / 2;
                    }
                    if (getActiveTimer() == 0) {
                        powerupgauge.horizSize = 0; //Don't actually display it
                    }

                    powerupgauge.Draw(spriteBatch);

                    //P1 = left
                    //raw screen width, need to adjust for title safe area
                    //Pivot point for text = (right/left side of the corresponding string, vertical position)

                    float right = screen.Width / 2f + 21;
                    // HUD row sits 10 pixels above the bottom-left corner marker. P2's block
                    // starts at 768 / 2 + 21 = 405 pixels and p1's at 45 pixels inside the
                    // title-safe left edge.
                    float top = bottomLeft.Position.Y - 10;

                    float left = screen.TitleSafeArea.Left + 45;

                    //populates left-aligned pivot point for p1 boost timers
                    string pointsleft = score.ToString();

                    //score icon
                    scoreImage.Position = new Vector2(left + 5, top + 5);
                    // Score label strips on its sheet are 174x39: y 39 for p1 and y 78 for p2.
                    scoreImage.Source = new Rectangle(0, 39, 174, 39);
                    scoreImage.Scale = 0.35f;
                    scoreImage.Draw(spriteBatch);
                    spriteBatch.DrawString(font, pointsleft, new Vector2(left + 70, top), Color.White);

                    //speedboost gauge
                    speedgauge.Scale = 0.2f; //Scaled temp: 0.25
                    speedgauge.Position = new Vector2(left + 120, top + 3); //Scaled -- move off the text
                    speedgauge.Draw(spriteBatch);

                    if (OptionScreen.blanketScheme == 1) {
                        // The stocked-blanket icon and its count show only in manual blanket mode.
                        spriteBatch.Draw(stockedBlanketUI, new Vector2(left + 230, top + 3), new Rectangle(0, 0, 40, 40), Color.White, 0f, new Vector2(0f, 0f), 0.5f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(font, "x" + numberBlankets, new Vector2(left + 235+20, top + 4), Color.White, 0f, new Vector2(0f, 0f), 0.7f, SpriteEffects.None, 0);
                    }

                    //P2 = right
                    if (MenuScreen.gametype == 1) {
                        string pointsRight = score2.ToString();
                        scoreImage.Position = new Vector2(right + 5, top + 5);
                        scoreImage.Source = new Rectangle(0, 78, 174, 39);
                        scoreImage.Draw(spriteBatch);
                        spriteBatch.DrawString(font, pointsRight, new Vector2(right + 70, top), Color.White);

                        //speedboost gauge
                        speedgauge2.Scale = 0.2f; //Scaled temp: 0.25
                        speedgauge2.Position = new Vector2(right + 120, top + 3); //Scaled -- move off the text
                        speedgauge2.Draw(spriteBatch);

                        if (OptionScreen.blanketScheme2 == 1) {
                            // P2's icon crops the second 40-pixel square of the same texture.
                            spriteBatch.Draw(stockedBlanketUI2, new Vector2(right + 230, top + 3), new Rectangle(40, 0, 40, 40), Color.White, 0f, new Vector2(0f, 0f), 0.5f, SpriteEffects.None, 0);
                            spriteBatch.DrawString(font, "x" + numberBlankets2, new Vector2(right + 255, top + 4), Color.White, 0f, new Vector2(0f, 0f), 0.7f, SpriteEffects.None, 0);
                        }
                    }

                    break;
                }
                case 3: {//gameover
                    // Solo game over draws the scheme background and safe zone, then the panel at
                    // (215, 100), 384x284. Each stat is right-aligned to 215 + 384 - 10 = 589
                    // pixels on a fixed row.
                    if (MenuScreen.gametype == 0) {
                        //placeholder positions and values
                        int posX = 215;
                        int posY = 100;
                        int width = screen.Width / 2;
                        int height = screen.Height / 2;

                        //draw game over image
                        drawBackground();
                        spriteBatch.Draw(gameoversingle, new Rectangle(posX, posY, width, height), Color.White);

                        //draw the text in the yellow area
                        float titleScale = 1.3f;
                        Vector2 stringSize = font.MeasureString(score.ToString());
                        // The score is drawn at 1.3 scale, so its measured width is scaled too
                        // before it is right-aligned.
                        spriteBatch.DrawString(font, score.ToString(), new Vector2(posX + width - ((stringSize.X * titleScale)) - END_GAME_RIGHT_BUFFER, 160), Color.White, 0, Vector2.Zero, titleScale, SpriteEffects.None, 0);

                        stringSize = font.MeasureString(orbsdestroyed.ToString());
                        spriteBatch.DrawString(font, orbsdestroyed.ToString(), new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 194), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                        TimeSpan timeSpentPause = new TimeSpan(0, 0, 0, 0, timeSpentPaused);
                        // Play time is wall-clock round length minus paused milliseconds, shown as
                        // its minutes and seconds components.
                        TimeSpan playTime1 = roundTimeEnd - roundTimeStart - timeSpentPause;
                        stringSize = font.MeasureString("" + playTime1.Minutes + "m " + playTime1.Seconds + "s");

                        spriteBatch.DrawString(font, "" + playTime1.Minutes + "m " + playTime1.Seconds + "s", new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 220), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                        stringSize = font.MeasureString(numPowerUps.ToString());
                        spriteBatch.DrawString(font, numPowerUps.ToString(), new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 248), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                        float seconds1 = timeinSafe1 / 1000;
                        stringSize = font.MeasureString("" + seconds1 + "s");
                        spriteBatch.DrawString(font, "" + seconds1 + "s", new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 275), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                        stringSize = font.MeasureString("" + p1.getSecondsBoosting() + "s");
                        spriteBatch.DrawString(font, "" + p1.getSecondsBoosting() + "s", new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 302), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

                        // Stars from EmployeeStars.calculateStars are rounded to a whole number
                        // for display. resetGame uses the same inputs for mostDevsImpressed.
                        int stars = (int) System.Math.Round(EmployeeStars.calculateStars(score, orbsdestroyed, (int) seconds1, (int) System.Math.Floor(p1.getSecondsBoosting()), numPowerUps, (int) playTime1.TotalSeconds), 0);
                        string starText = "" + stars;
                        stringSize = font.MeasureString(starText);
                        spriteBatch.DrawString(font, starText, new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 328), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    }
                    else { //multiplayer end game
                        //placeholder positions and values
                        int posX = 215;
                        int posY = 100;
                        int width = screen.Width / 2;
                        int height = screen.Height / 2;

                        //draw game over image
                        drawBackground();
                        spriteBatch.Draw(gameovermulti, new Rectangle(posX, posY, width, height), Color.White);

                        //draw the text in the yellow area
                        float titleScale = 1.3f;
                        // Two-player panel: combined score, p1's score, p2's score, combined orbs,
                        // play time, combined power-ups, then the winner by stars.
                        Vector2 stringSize = font.MeasureString((score+score2)+"");
                        spriteBatch.DrawString(font, "" + (score + score2), new Vector2(posX + width - (stringSize.X * titleScale) - END_GAME_RIGHT_BUFFER, 158), Color.White, 0, Vector2.Zero, titleScale, SpriteEffects.None, 0);

                        titleScale = 1.0f;
                        stringSize = font.MeasureString(score.ToString());
                        spriteBatch.DrawString(font, score.ToString(), new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 194), Color.White, 0, Vector2.Zero, titleScale, SpriteEffects.None, 0);

                        stringSize = font.MeasureString("" + score2);
                        spriteBatch.DrawString(font, "" + score2, new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 220), Color.White, 0, Vector2.Zero, titleScale, SpriteEffects.None, 0);

                        stringSize = font.MeasureString("" + (orbsdestroyed + orbsdestroyed2));
                        spriteBatch.DrawString(font, "" + (orbsdestroyed + orbsdestroyed2), new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 247), Color.White, 0, Vector2.Zero, titleScale, SpriteEffects.None, 0);

                        TimeSpan timeSpentPause = new TimeSpan(0, 0, 0, 0, timeSpentPaused);
                        TimeSpan playTime1 = roundTimeEnd - roundTimeStart - timeSpentPause;
                        stringSize = font.MeasureString("" + playTime1.Minutes + "m " + playTime1.Seconds + "s");

                        spriteBatch.DrawString(font, "" + playTime1.Minutes + "m " + playTime1.Seconds + "s", new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 274), Color.White, 0, Vector2.Zero, titleScale, SpriteEffects.None, 0);

                        stringSize = font.MeasureString("" + (numPowerUps + numPowerUpsP2));
                        spriteBatch.DrawString(font, "" + (numPowerUps + numPowerUpsP2), new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 301), Color.White, 0, Vector2.Zero, titleScale, SpriteEffects.None, 0);

                        double playerOneStars = EmployeeStars.calculateStars(score, orbsdestroyed, (int) (timeinSafe1 / 1000), (int) System.Math.Floor(p1.getSecondsBoosting()), numPowerUps, (int) playTime1.TotalSeconds);
                        // Each player's stars come from their own score, orbs and power-ups, over
                        // the same round length. The winner is the player with more stars, and
                        // equal values show TIE.
                        double playerTwoStars = EmployeeStars.calculateStars(score2, orbsdestroyed2, timeinSafe2 / 1000, (int) System.Math.Floor(p2.getSecondsBoosting()), numPowerUpsP2, (int) playTime1.TotalSeconds);

                        string winner = "";
                        if (playerOneStars > playerTwoStars) {
                            winner = "P1";
                        }
                        else if (playerTwoStars > playerOneStars) {
                            winner = "P2";
                        }
                        else {
                            winner = "TIE";
                        }
                        stringSize = font.MeasureString(winner);
                        spriteBatch.DrawString(font, winner, new Vector2(posX + width - stringSize.X - END_GAME_RIGHT_BUFFER, 328), Color.White, 0, Vector2.Zero, titleScale, SpriteEffects.None, 0);

                    }
                    break;
                }
                case 4: {//Option
                    GraphicsDevice.Clear(Color.Black);
                    switch (OptionScreen.colourScheme) {
                        case 0: //red
                            backgroundred.Draw(spriteBatch);
                            break;
                        case 1:
                            backgroundblue.Draw(spriteBatch);
                            break;
                        case 2:
                            backgroundgreen.Draw(spriteBatch);
                            break;
                        case 3:
                            backgroundclassic.Draw(spriteBatch);
                            break;
                        case 4:
                            backgroundquiff.Draw(spriteBatch);
                            break;
                        case 5:
                            backgroundbigorb.Draw(spriteBatch);
                            break;
                        case 6:
                            backgroundsilence.Draw(spriteBatch);
                            break;
                    }

                    OptionScreen.Scale = 0.4f;
                    OptionScreen.Position = new Vector2(screen.TitleSafeArea.Left + 40, 280);
                    OptionScreen.Draw(spriteBatch);
                    OptionScreen.Controls.Position = new Vector2(screen.TitleSafeArea.Left + 30, 151);
                    OptionScreen.Controls.Draw(spriteBatch);
                    OptionScreen.HowToPlay.Position = new Vector2(screen.TitleSafeArea.Left + 30, 99);
                    OptionScreen.HowToPlay.Draw(spriteBatch);

                    // OptionScreen.player chooses whose settings show. Drawing the chosen scheme
                    // also sets that player's sprite row and animation, so a new pick takes effect
                    // on the next Draw.
                    if (OptionScreen.player == 1) {
                        if (OptionScreen.DisplayOptions) {
                            OptionScreen.player1header.Draw(spriteBatch);
                            OptionScreen.controlButton.Draw(spriteBatch);
                            OptionScreen.speedButton.Draw(spriteBatch);
                            OptionScreen.colourButton.Draw(spriteBatch);
                            OptionScreen.blanketButton.Draw(spriteBatch);

                            if (OptionScreen.controlScheme == 0) {
                                OptionScreen.leftstick.Draw(spriteBatch);
                            }

                            if (OptionScreen.controlScheme == 1) {
                                OptionScreen.dpad.Draw(spriteBatch);
                            }

                            if (OptionScreen.speedScheme == 0) {
                                OptionScreen.lrbumpers.Draw(spriteBatch);
                            }

                            if (OptionScreen.speedScheme == 1) {
                                OptionScreen.lrtriggers.Draw(spriteBatch);
                            }

                            // Each scheme uses a 32-pixel sprite row: 0 red, 32 blue, 64 green, 96
                            // classic, 128 bigorb with animation end 257, 160 quiff with end 448,
                            // 192 silence. Classic and silence are not animated.
                            switch (OptionScreen.colourScheme) {
                                case 0:
                                    p1.y = 0;
                                    p1.animated = true;
                                    p1.animationend = 352; //might need to change this
                                    OptionScreen.red.Draw(spriteBatch);
                                    break;
                                case 1:
                                    p1.y = 32;
                                    p1.animated = true;
                                    p1.animationend = 352; //might need to change this
                                    OptionScreen.blue.Draw(spriteBatch);
                                    break;
                                case 2:
                                    p1.y = 64;
                                    p1.animated = true;
                                    p1.animationend = 352; //might need to change this
                                    OptionScreen.green.Draw(spriteBatch);
                                    break;
                                case 3:
                                    p1.y = 96;
                                    p1.animated = false;
                                    OptionScreen.classic.Draw(spriteBatch);
                                    break;
                                case 5:
                                    p1.y = 128;
                                    p1.animated = true;
                                    p1.animationend = 257;
                                    OptionScreen.bigorb.Draw(spriteBatch);
                                    break;
                                case 4:
                                    p1.y = 160;
                                    p1.animated = true;
                                    p1.animationend = 448; //might need to change this
                                    OptionScreen.quiff.Draw(spriteBatch);
                                    break;
                                case 6:
                                    p1.y = 192;
                                    p1.animated = false;
                                    OptionScreen.silence.Draw(spriteBatch);
                                    break;
                                default:
                                    break;
                            }

                            if (OptionScreen.blanketScheme == 0) {
                                OptionScreen.automatic.Draw(spriteBatch);
                            }

                            if (OptionScreen.blanketScheme == 1) {
                                OptionScreen.manual.Draw(spriteBatch);
                            }
                        }
                        else {
                            // HtPP picks how-to-play page 1 to 4; other values draw no page.
                            switch (OptionScreen.HtPP) {
                                case 1:
                                    mainCurrentHtPP = OptionScreen.howToPlayPage1;
                                    mainCurrentHtPP.Draw(spriteBatch);
                                    break;
                                case 2:
                                    mainCurrentHtPP = OptionScreen.howToPlayPage2;
                                    mainCurrentHtPP.Draw(spriteBatch);
                                    break;
                                case 3:
                                    mainCurrentHtPP = OptionScreen.howToPlayPage3;
                                    mainCurrentHtPP.Draw(spriteBatch);
                                    break;
                                case 4:
                                    mainCurrentHtPP = OptionScreen.howToPlayPage4;
                                    mainCurrentHtPP.Draw(spriteBatch);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // P2's settings page reads the second set of schemes and draws the "2" scheme
                    // sprites.
                    if (OptionScreen.player == 2) {
                        if (OptionScreen.DisplayOptions) {
                            OptionScreen.player2header.Draw(spriteBatch);
                            OptionScreen.controlButton.Draw(spriteBatch);
                            OptionScreen.speedButton.Draw(spriteBatch);
                            OptionScreen.colourButton2.Draw(spriteBatch);
                            OptionScreen.blanketButton.Draw(spriteBatch);

                            if (OptionScreen.controlScheme2 == 0) {
                                OptionScreen.leftstick.Draw(spriteBatch);
                            }

                            if (OptionScreen.controlScheme2 == 1) {
                                OptionScreen.dpad.Draw(spriteBatch);
                            }

                            if (OptionScreen.speedScheme2 == 0) {
                                OptionScreen.lrbumpers.Draw(spriteBatch);
                            }

                            if (OptionScreen.speedScheme2 == 1) {
                                OptionScreen.lrtriggers.Draw(spriteBatch);
                            }

                            switch (OptionScreen.colourScheme2) {
                                case 0:
                                    p2.y = 0;
                                    p2.animated = true;
                                    p2.animationend = 352; //might need to change this
                                    OptionScreen.red2.Draw(spriteBatch);
                                    break;
                                case 1:
                                    p2.y = 32;
                                    p2.animated = true;
                                    p2.animationend = 352; //might need to change this
                                    OptionScreen.blue2.Draw(spriteBatch);
                                    break;
                                case 2:
                                    p2.y = 64;
                                    p2.animated = true;
                                    p2.animationend = 352; //might need to change this
                                    OptionScreen.green2.Draw(spriteBatch);
                                    break;
                                case 3:
                                    p2.y = 96;
                                    p2.animated = false;
                                    OptionScreen.classic2.Draw(spriteBatch);
                                    break;
                                case 5:
                                    p2.y = 128;
                                    p2.animated = true;
                                    p2.animationend = 257;
                                    OptionScreen.bigorb2.Draw(spriteBatch);
                                    break;
                                case 4:
                                    p2.y = 160;
                                    p2.animated = true;
                                    p2.animationend = 448; //might need to change this
                                    OptionScreen.quiff2.Draw(spriteBatch);
                                    break;
                                case 6:
                                    p2.y = 192;
                                    p2.animated = false;
                                    OptionScreen.silence2.Draw(spriteBatch);
                                    break;
                                default:
                                    break;
                            }

                            if (OptionScreen.blanketScheme2 == 0) {
                                OptionScreen.automatic.Draw(spriteBatch);
                            }

                            if (OptionScreen.blanketScheme2 == 1) {
                                OptionScreen.manual.Draw(spriteBatch);
                            }
                        }
                        else {
                            switch (OptionScreen.HtPP) {
                                case 1:
                                    mainCurrentHtPP = OptionScreen.howToPlayPage1;
                                    mainCurrentHtPP.Draw(spriteBatch);
                                    break;
                                case 2:
                                    mainCurrentHtPP = OptionScreen.howToPlayPage2;
                                    mainCurrentHtPP.Draw(spriteBatch);
                                    break;
                                case 3:
                                    mainCurrentHtPP = OptionScreen.howToPlayPage3;
                                    mainCurrentHtPP.Draw(spriteBatch);
                                    break;
                                case 4:
                                    mainCurrentHtPP = OptionScreen.howToPlayPage4;
                                    mainCurrentHtPP.Draw(spriteBatch);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    OptionScreen.cursor.Draw(spriteBatch);

                    break;
                }
                case 5: {//Credits
                    GraphicsDevice.Clear(Color.Black);
                    credits.Position = new Vector2(0, 0);
                    credits.Scale = 0.5f;
                    credits.Draw(spriteBatch);
                    break;
                }
                case 6: {//Unlockables
                    switch (OptionScreen.colourScheme) {
                        case 0: //red
                            backgroundred.Draw(spriteBatch);
                            break;
                        case 1:
                            backgroundblue.Draw(spriteBatch);
                            break;
                        case 2:
                            backgroundgreen.Draw(spriteBatch);
                            break;
                        case 3:
                            backgroundclassic.Draw(spriteBatch);
                            break;
                        case 4:
                            backgroundquiff.Draw(spriteBatch);
                            break;
                        case 5:
                            backgroundbigorb.Draw(spriteBatch);
                            break;
                        case 6:
                            backgroundsilence.Draw(spriteBatch);
                            break;
                    }
                    // Unlockables entries stack below the top-left title-safe marker, starting 100
                    // pixels down and 70 apart.
                    unlockscreen.Position = new Vector2(topLeft.Position.X + 10, topLeft.Position.Y - 25);
                    unlockscreen.Scale = 0.8f;
                    unlockscreen.Draw(spriteBatch);

                    unlockscreen.characters.Position = new Vector2(topLeft.Position.X + 15, topLeft.Position.Y);
                    unlockscreen.characters.Scale = 0.8f;
                    unlockscreen.characters.Draw(spriteBatch);

                    unlockscreen.defaulter.Position = new Vector2(topLeft.Position.X + 35, topLeft.Position.Y + 20);
                    unlockscreen.defaulter.Scale = 0.8f;
                    unlockscreen.defaulter.Draw(spriteBatch);

                    // Drawing an unlocked entry also sets its OptionScreen.unlocked slot.
                    if (greenUnlocked) {
                        OptionScreen.unlocked[2] = true;
                        unlockscreen.green.Position = new Vector2(topLeft.Position.X + 45, topLeft.Position.Y + 100);
                        unlockscreen.green.Scale = 0.8f;
                        unlockscreen.green.Draw(spriteBatch);
                    }
                    else {
                        unlockscreen.greenlocked.Position = new Vector2(topLeft.Position.X + 45, topLeft.Position.Y + 100);
                        unlockscreen.greenlocked.Scale = 0.8f;
                        unlockscreen.greenlocked.Draw(spriteBatch);
                    }

                    if (classicUnlocked) {
                        OptionScreen.unlocked[3] = true;
                        unlockscreen.classic.Position = new Vector2(topLeft.Position.X + 45, topLeft.Position.Y + 170);
                        unlockscreen.classic.Scale = 0.8f;
                        unlockscreen.classic.Draw(spriteBatch);
                    }
                    else {
                        unlockscreen.classiclocked.Position = new Vector2(topLeft.Position.X + 45, topLeft.Position.Y + 170);
                        unlockscreen.classiclocked.Scale = 0.8f;
                        unlockscreen.classiclocked.Draw(spriteBatch);
                    }

                    if (quiffUnlocked) {
                        OptionScreen.unlocked[4] = true;
                        unlockscreen.quiff.Position = new Vector2(topLeft.Position.X + 45, topLeft.Position.Y + 240);
                        unlockscreen.quiff.Scale = 0.8f;
                        unlockscreen.quiff.Draw(spriteBatch);
                    }
                    else {
                        unlockscreen.quifflocked.Position = new Vector2(topLeft.Position.X + 45, topLeft.Position.Y + 240);
                        unlockscreen.quifflocked.Scale = 0.8f;
                        unlockscreen.quifflocked.Draw(spriteBatch);
                    }

                    if (bigorbUnlocked) {
                        OptionScreen.unlocked[5] = true;
                        unlockscreen.bigorb.Position = new Vector2(topLeft.Position.X + 45, topLeft.Position.Y + 310);
                        unlockscreen.bigorb.Scale = 0.8f;
                        unlockscreen.bigorb.Draw(spriteBatch);
                    }
                    else {
                        unlockscreen.bigorblocked.Position = new Vector2(topLeft.Position.X + 45, topLeft.Position.Y + 310);
                        unlockscreen.bigorblocked.Scale = 0.8f;
                        unlockscreen.bigorblocked.Draw(spriteBatch);
                    }

                    if (silenceUnlocked) {
                        OptionScreen.unlocked[6] = true;
                        unlockscreen.silence.Position = new Vector2(topLeft.Position.X + 45, topLeft.Position.Y + 380);
                        unlockscreen.silence.Scale = 0.8f;
                        unlockscreen.silence.Draw(spriteBatch);
                    }
                    else {
                        unlockscreen.silencelocked.Position = new Vector2(topLeft.Position.X + 45, topLeft.Position.Y + 380);
                        unlockscreen.silencelocked.Scale = 0.8f;
                        unlockscreen.silencelocked.Draw(spriteBatch);
                    }

                    break;
                }
                case 7: {//Leaderboard
                    // This state reads leaderboard, which is only created once a storage device
                    // has loaded or created the save. Any failure while drawing goes to
                    // HandleDevice, which re-prompts for a device without blocking on a save.
                    try {
                        leaderboardBackground.Draw(spriteBatch);

                        int listTop = 150;
                        int scoresLeft = 150;
                        int statsLeft = 615;
                        int lineHeight = 27;
                        int statLine = 0;

                        //top ten scores
                        string[] topScores = leaderboard.getTopScores();
                        int scoreOffset = 0;
                        // getTopScores is read at indices 1 to 10, so it must return at least 11
                        // entries.
                        for (int i = 1; i <= 10; i++) {
                            spriteBatch.DrawString(font, topScores[i], new Vector2(scoresLeft, listTop + scoreOffset), Color.White);
                            scoreOffset += lineHeight;
                        }

                        //lifetime statistics
                        spriteBatch.DrawString(font, lifetimeScore.ToString(), new Vector2(statsLeft, listTop + statLine++ * lineHeight), Color.White);

                        // Stats go down one line each, 27 pixels apart. Seconds totals show as
                        // hours, minutes and seconds components, so 3725 seconds reads 1h 2m 5s.
                        TimeSpan playtime = new TimeSpan(0, 0, lifetimePlaytime);
                        string playtimeText = "" + playtime.Hours + "h " + playtime.Minutes + "m " + playtime.Seconds + "s";
                        spriteBatch.DrawString(font, playtimeText, new Vector2(statsLeft, listTop + statLine++ * lineHeight), Color.White);

                        spriteBatch.DrawString(font, lifetimeNumPowerUps.ToString(), new Vector2(statsLeft, listTop + statLine++ * lineHeight), Color.White);
                        spriteBatch.DrawString(font, lifetimeNumGames.ToString(), new Vector2(statsLeft, listTop + statLine++ * lineHeight), Color.White);
                        spriteBatch.DrawString(font, lifetimeOrbsDeleted.ToString(), new Vector2(statsLeft, listTop + statLine++ * lineHeight), Color.White);
                        spriteBatch.DrawString(font, lifetimePiesCollected.ToString(), new Vector2(statsLeft, listTop + statLine++ * lineHeight), Color.White);

                        TimeSpan safeHaven = new TimeSpan(0, 0, lifetimeSafeHaven);
                        string safeHavenText = "" + safeHaven.Hours + "h " + safeHaven.Minutes + "m " + safeHaven.Seconds + "s";
                        spriteBatch.DrawString(font, safeHavenText, new Vector2(statsLeft, listTop + statLine++ * lineHeight), Color.White);

                        TimeSpan speedBoosting = new TimeSpan(0, 0, lifetimeSpeedBoosting);
                        string speedBoostingText = "" + speedBoosting.Hours + "h " + speedBoosting.Minutes + "m " + speedBoosting.Seconds + "s";
                        spriteBatch.DrawString(font, speedBoostingText, new Vector2(statsLeft, listTop + statLine++ * lineHeight), Color.White);

                        //most played character
                        string favourite = "";
                        // This array lists bigorb before quiff, matching the name switch below.
                        // Strict greater-than keeps the first of equal times, and with every time
                        // at 0 mostPlayed stays int.MinValue, shown as NONE.
                        int[] characterTimes = { lifetimeRed, lifetimeBlue, lifetimeGreen, lifetimeClassic, lifetimeBigorb, lifetimeQuiff, lifetimeSilence };
                        int mostTime = 0;
                        int mostPlayed = int.MinValue;
                        for (int i = 0; i < 7; i++) {
                            if (mostTime < characterTimes[i]) {
                                mostTime = characterTimes[i];
                                mostPlayed = i;
                            }
                        }
                        switch (mostPlayed) {
                            case 0:
                                favourite = "RED";
                                break;
                            case 1:
                                favourite = "BLUE";
                                break;
                            case 2:
                                favourite = "GREEN";
                                break;
                            case 3:
                                favourite = "CLASSIC";
                                break;
                            case 4:
                                favourite = "BIGORB";
                                break;
                            case 5:
                                favourite = "QUIFF";
                                break;
                            case 6:
                                favourite = "SILENCE";
                                break;
                            default:
                                favourite = "NONE";
                                break;
                        }
                        spriteBatch.DrawString(font, favourite, new Vector2(statsLeft, listTop + statLine++ * lineHeight), Color.White);
                        spriteBatch.DrawString(font, mostDevsImpressed.ToString(), new Vector2(statsLeft, listTop + statLine++ * lineHeight), Color.White);
                    }
                    catch (Exception) {
                        HandleDevice();
                    }
                    break;
                }
                // Any gameState outside -2 to 7 exits the game.
                default: {
                    Exit();
                    break;
                }
        }
        
        //Draw overlays
        if (saveInProgress) {
            // Overlays draw after the state's screen, so they sit on top of it.
            saveOverlay.Draw(spriteBatch);
        }

        //Necessary if in trial mode and you want the unlock animation later
        if (unlockInProgress && !Guide.IsTrialMode) {
            unlockOverlay.Draw(spriteBatch);
        }

        if (showP2PurchaseOverlay) {
            p2PurchaseOverlay.Draw(spriteBatch);
        }

        spriteBatch.End();//end drawing

        base.Draw(gameTime);//standard draw
    }

    #region pickup effects
    /// <summary>
    /// Applies effectnum for p1, once per frame while effecting is set. Gradual effects change size
    /// a little each call and clear effecting at their limit, while instant ones clear it on the
    /// first call.
    /// </summary>
    public void p1effector(int effect) {
        //big pie
        if (effectnum == 1) {
            // Popup text is chosen only on the first call, while effectactive is still false.
            if (!effectactive) {
                text.textID = 1;
            }
            bigpieeffect = true;
            // Big pie grows 0.005 per frame from 0.5 to 1, about 100 frames, shifting 0.12 up-left
            // each frame. The collider goes to 48 at scale 0.75 and 64 at full size.
            if (thePie.Scale < 1) {
                effectactive = true;
                thePie.Scale += 0.005f;

                thePie.Position.X -= 0.12f;
                thePie.Position.Y -= 0.12f;

                if (thePie.Scale >= 0.75) {
                    thePie.colliderX = 48;
                    thePie.colliderY = 48;
                }
            }
            if (thePie.Scale >= 1) {
                effecting = false;
                thePie.colliderX = 64;
                thePie.colliderY = 64;
            }
        }
        //player gets smaller
        else if (effectnum == 2) {
            if (!effectactive) {
                text.textID = 2;
            }
            smallsweepereffect = true;
            // The sweeper shrinks 0.005 per frame from 1 to 0.5, about 100 frames. The collider
            // goes to 24 at scale 0.75 and 16 at 0.5.
            if (p1.Scale > 0.5f) {
                effectactive = true;
                p1.Scale -= 0.005f;

                p1.Position.X += 0.045f;
                p1.Position.Y += 0.045f;

                if (p1.Scale <= 0.75) {
                    p1.colliderX = 24;
                    p1.colliderY = 24;
                }
            }
            if (p1.Scale <= 0.5f) {
                p1.colliderX = 16;
                p1.colliderY = 16;
                effecting = false;
            }
        }
        //gets more points
        else if (effectnum == 3) {
            if (!effectactive) {
                text.textID = 3;
            }
            effectactive = true;
            scoreupeffect = true;

            // A one-time +25; clearing effecting keeps it from adding again, and the 1-frame timer
            // ends the effect next frame.
            score += 25;

            effecting = false;
        }
        //orbs away from you    
        else if (effectnum == 4) {
            if (!effectactive) {
                text.textID = 4;
            }
            // Orbs away only sets its flags. The orb loop in Update removes orbs the owner touches
            // until orbawaytimer runs out.
            effectactive = true;
            orbawayeffect = true;

            effecting = false;
        }
        //blanket effect   
        else if (effectnum == 5) {
            if (!effectactive) {
                text.textID = 5;
            }

            // A blanket is laid when stock reaches 2, in automatic mode, or on a manual deploy.
            // Otherwise, in manual mode, it stays in stock and effecting clears.
            if (numberBlankets == 2 || OptionScreen.blanketScheme == 0 || pressedDeploy) {
                picniceffect = true;
                effectactive = true;

                // A manual deploy lays a 75-pixel blanket at 0.75 scale, 20 pixels up-left of the
                // player. Otherwise it lays a 100-pixel blanket at full scale, 33 up-left.
                if (pressedDeploy) {
                    blanket1.Scale = 0.75f;
                    blanket1.Position.X = p1.Position.X - 20;
                    blanket1.Position.Y = p1.Position.Y - 20;
                    blanket1.width = 75;
                    blanket1.height = 75;
                    blanket1.colour = OptionScreen.colourScheme;
                }
                else {
                    blanket1.Position.X = p1.Position.X - 33;
                    blanket1.Position.Y = p1.Position.Y - 33;
                    blanket1.Scale = 1;
                    blanket1.height = 100;
                    blanket1.width = 100;
                    blanket1.colour = OptionScreen.colourScheme;
                }

                // Orbs under the blanket are removed for +1 each, tested again on every frame the
                // effector runs.
                for (int i = 0; i < enemiesNumber; i++) {
                    if (enemies[i].collideBlanket(blanket1) == 1) {
                        removeEnemy(i);
                        score++;
                    }
                }
                // Below x 800 the lay animation continues. At 800 or more, one blanket leaves
                // stock and the animation ends, and effecting clears once the blanket stops
                // animating.
                if (blanket1.x < 800) {
                    blanket1.beginAnimation();
                }
                else {
                    numberBlankets--;
                    blanket1.endAnimation();
                }

                if (!blanket1.animate) {
                    effecting = false;
                }
            }
            else if (OptionScreen.blanketScheme == 1) {
                effecting = false;
            }

        }
    }

    /// <summary>
    /// Undoes a finished effect for p1: 1 big pie, 2 smaller sweeper, 3 score-up, 4 orbs away, 5
    /// blanket. Update calls it each frame while that timer sits at 0, so gradual steps run until
    /// the timer is refilled.
    /// </summary>
    public void p1deffector(int effect) {
        switch (effect) {
            case 1: {
                    bigpieeffect = false;
                    // The pie shrinks 0.005 per frame back to 0.5, with effectactive held so no
                    // new effect starts. Only at 0.5 does the timer refill, which stops the calls.
                    if (thePie.Scale > 0.5f) {
                        effectactive = true;
                        thePie.Scale -= 0.005f;

                        thePie.Position.X += 0.12f;
                        thePie.Position.Y += 0.12f;

                        if (thePie.Scale <= 0.75) {
                            thePie.colliderX = 48;
                            thePie.colliderY = 48;
                        }
                    }
                    if (thePie.Scale <= 0.5f) {
                        effecting = false;
                        effectactive = false;
                        bigpietimer = maxbigpietimer;
                        thePie.colliderX = 32;
                        thePie.colliderY = 32;
                    }
                    break;
                }
            case 2: {
                    smallsweepereffect = false;
                    // p1 grows back 0.005 per frame to full scale, and the timer refills once
                    // scale reaches 1.
                    if (p1.Scale < 1) {
                        effectactive = true;
                        p1.Scale += 0.005f;

                        p1.Position.X -= 0.04f;
                        p1.Position.Y -= 0.04f;

                        if (p1.Scale >= 0.75) {
                            p1.colliderX = 24;
                            p1.colliderY = 24;
                        }
                    }
                    if (p1.Scale >= 1) {
                        effecting = false;
                        effectactive = false;
                        p1.colliderX = 32;
                        p1.colliderY = 32;
                        smallsweepertimer = maxsmallsweepertimer;
                    }
                    break;
                }
            case 3: {
                    scoreupeffect = false;
                    effectactive = false;
                    scoreuptimer = 1;
                    break;
                }
            case 4: {
                    orbawayeffect = false;
                    effectactive = false;
                    orbawaytimer = maxorbawaytimer;
                    break;
                }
            // The blanket timer refills at once. At x of 1000 or less the take-up animation
            // continues, and above 1000 it ends.
            case 5: {
                    effectactive = false;
                    picniceffecttimer = maxpicniceffecttimer;
                    if (blanket1.x <= 1000) {
                        blanket1.beginDeAnimation();
                    }
                    else {
                        blanket1.endDeAnimation();
                    }
                    break;
                }
        }
    }


    /// <summary>
    /// Same as p1effector for p2: extra points go to score2, and the blanket uses p2's stock,
    /// blanket mode and deploy flag. The big pie and orb-away steps change the same shared state.
    /// </summary>
    public void p2effector(int effect) {
        //big pie
        if (effectnum == 1) {
            if (!effectactive) {
                text.textID = 1;
            }
            bigpieeffect = true;
            if (thePie.Scale < 1) {
                effectactive = true;
                thePie.Scale += 0.005f;

                thePie.Position.X -= 0.12f;
                thePie.Position.Y -= 0.12f;

                if (thePie.Scale >= 0.75) {
                    thePie.colliderX = 48;
                    thePie.colliderY = 48;
                }
            }
            if (thePie.Scale >= 1) {
                effecting = false;
                thePie.colliderX = 64;
                thePie.colliderY = 64;
            }
        }
        //player gets smaller
        else if (effectnum == 2) {
            if (!effectactive) {
                text.textID = 2;
            }
            smallsweepereffect = true;
            if (p2.Scale > 0.5f) {
                effectactive = true;
                p2.Scale -= 0.005f;

                p2.Position.X += 0.02f;
                p2.Position.Y += 0.02f;

                if (p2.Scale <= 0.75) {
                    p2.colliderX = 24;
                    p2.colliderY = 24;
                }
            }
            if (p2.Scale <= 0.5f) {
                effecting = false;
                p2.colliderX = 16;
                p2.colliderY = 16;
            }
        }
        //gets more points
        else if (effectnum == 3) {
            if (!effectactive) {
                text.textID = 3;
            }
            effectactive = true;
            scoreupeffect = true;

            score2 += 25;

            effecting = false;
        }
        //orbs away from you    
        else if (effectnum == 4) {
            if (!effectactive) {
                text.textID = 4;
            }
            effectactive = true;
            orbawayeffect = true;

            effecting = false;
        }
        //blanket effect
        else if (effectnum == 5) {
            if (!effectactive) {
                text.textID = 5;
            }

            if (numberBlankets2 == 2 || OptionScreen.blanketScheme2 == 0 || pressedDeploy2) {
                picniceffect = true;
                effectactive = true;

                if (pressedDeploy2) {
                    blanket1.Scale = 0.75f;
                    blanket1.Position.X = p2.Position.X - 20;
                    blanket1.Position.Y = p2.Position.Y - 20;
                    blanket1.width = 75;
                    blanket1.height = 75;
                    blanket1.colour = OptionScreen.colourScheme;
                }
                else {
                    blanket1.Position.X = p2.Position.X - 33;
                    blanket1.Position.Y = p2.Position.Y - 33;
                    blanket1.Scale = 1;
                    blanket1.height = 100;
                    blanket1.width = 100;
                    blanket1.colour = OptionScreen.colourScheme;
                }
                for (int i = 0; i < enemiesNumber; i++) {
                    if (enemies[i].collideBlanket(blanket1) == 1) {
                        // Orbs cleared by p2's blanket add to score2.
                        removeEnemy(i);
                        score2++;
                    }
                }
                if (blanket1.x < 800) {
                    blanket1.beginAnimation();
                }
                else {
                    numberBlankets2--;
                    blanket1.endAnimation();
                }
                if (!blanket1.animate) {
                    effecting = false;
                }
            }
            else if (OptionScreen.blanketScheme2 == 1) {
                effecting = false;
            }
        }
    }

    /// <summary>
    /// Mirror of p1deffector for p2's size and blanket. Big pie, score-up and orbs-away undo the
    /// same shared state whichever player owned them.
    /// </summary>
    public void p2deffector(int effect) {
        switch (effect) {
            case 1: {
                    bigpieeffect = false;
                    if (thePie.Scale > 0.5f) {
                        effectactive = true;
                        thePie.Scale -= 0.005f;

                        thePie.Position.X += 0.12f;
                        thePie.Position.Y += 0.12f;
                        if (thePie.Scale <= 0.75) {
                            thePie.colliderX = 48;
                            thePie.colliderY = 48;
                        }
                    }
                    if (thePie.Scale <= 0.5f) {
                        effecting = false;
                        effectactive = false;
                        bigpietimer = maxbigpietimer;
                        thePie.colliderX = 32;
                        thePie.colliderY = 32;
                    }
                    break;
                }
            case 2: {
                    smallsweepereffect = false;
                    if (p2.Scale < 1) {
                        effectactive = true;
                        p2.Scale += 0.005f;

                        p2.Position.X -= 0.02f;
                        p2.Position.Y -= 0.02f;

                        if (p2.Scale >= 0.75) {
                            p2.colliderX = 24;
                            p2.colliderY = 24;
                        }
                    }
                    if (p2.Scale >= 1) {
                        effecting = false;
                        effectactive = false;
                        smallsweepertimer = maxsmallsweepertimer;
                        p2.colliderX = 32;
                        p2.colliderY = 32;
                    }
                    break;
                }
            case 3: {
                    scoreupeffect = false;
                    effectactive = false;
                    scoreuptimer = 1;
                    break;
                }
            case 4: {
                    orbawayeffect = false;
                    effectactive = false;
                    orbawaytimer = maxorbawaytimer;
                    break;
                }
            case 5: {
                    effectactive = false;
                    picniceffecttimer = maxpicniceffecttimer;
                    if (blanket1.x <= 1000) {
                        blanket1.beginDeAnimation();

                    }
                    else {
                        blanket1.endDeAnimation();
                    }
                    break;
                }
            default: {
                    break;
                }

        }
    }
    #endregion

    ///<summary>
    ///reset game - essentially new game.
    ///before doing so, this method will also do the following bookeeping 
    ///tasks:
    ///1) store this game's score and playtime
    ///2) set the playtime for the specefic pie color
    ///</summary>
    public void resetGame() {
        // Lifetime totals, the bigorb unlock and per-scheme time update only after solo rounds;
        // two-player rounds reset without being recorded.
        if (MenuScreen.gametype == 0) {
            lifetimeScore += score;

            TimeSpan timeSpentPause = new TimeSpan(0, 0, 0, 0, timeSpentPaused);
            // This uses roundTimeEnd from the last game over, menu exit or restart from pause.
            TimeSpan roundTime = roundTimeEnd - roundTimeStart - timeSpentPause; //game play time
            // Whole seconds, truncated: a 95.8-second round adds 95.
            lifetimePlaytime += (int) roundTime.TotalSeconds;
            lifetimeNumPowerUps += numPowerUps;
            lifetimeNumGames += 1;
            lifetimeOrbsDeleted += orbsdestroyed;

            //Only applies to solo mode... sorry pvp
            if (unlocks.unlockbigorb(lifetimeOrbsDeleted)) {
                // bigorb unlocks on lifetime orbs, which is why the round's orbs were added just
                // before the test.
                bigorbUnlocked = true;
                if (!wasBigorbUnlocked) {
                    Thread bgThread = new Thread(DisplayUnlockOverlay);
                    bgThread.Start();

                    wasBigorbUnlocked = true;
                    OptionScreen.unlocked[5] = true;
                }
            }
            lifetimePiesCollected += numPiesCollected;
            // Safe time is rounded to whole seconds, so 2600 milliseconds adds 3.
            lifetimeSafeHaven += (int) System.Math.Round(timeinSafe1 / 1000f, 0);
            lifetimeSpeedBoosting += (int) p1.getSecondsBoosting();
            int starCount = (int) System.Math.Round(EmployeeStars.calculateStars(score, orbsdestroyed, (int) (timeinSafe1 / 1000), (int) System.Math.Floor(p1.getSecondsBoosting()), numPowerUps, (int) roundTime.TotalSeconds), 0);
            // Keeps the best rounded star count ever reached.
            if (starCount > mostDevsImpressed) {
                mostDevsImpressed = starCount;
            }

            // The round's seconds go to the scheme it was played in, feeding the favourite shown
            // on the leaderboard.
            switch (OptionScreen.colourScheme) {
                case 0: //red
                    lifetimeRed += (int) roundTime.TotalSeconds;
                    break;
                case 1: //blue
                    lifetimeBlue += (int) roundTime.TotalSeconds;
                    break;
                case 2: //green
                    lifetimeGreen += (int) roundTime.TotalSeconds;
                    break;
                case 3: //classic
                    lifetimeClassic += (int) roundTime.TotalSeconds;
                    break;
                case 4: //quiff
                    lifetimeQuiff += (int) roundTime.TotalSeconds;
                    break;
                case 5: //bigorb
                    lifetimeBigorb += (int) roundTime.TotalSeconds;
                    break;
                case 6: //silence
                    lifetimeSilence += (int) roundTime.TotalSeconds;
                    break;
            }
        }

        // The save runs on its own thread and waits inside SaveNewScores for any running save or
        // load, so reset carries on at once.
        Thread saveFileWriteThread = new Thread(SaveNewScores);
        saveFileWriteThread.Start();

        // Per-round counters clear here after the save thread has started.
        timeSpentPaused = 0;

        piesSinceQuiffUnlock = 0;
        numPiesCollected = 0;

        numPowerUps = 0;
        numPowerUpsP2 = 0;
        p1.setSecondsBoosting(0);
        p2.setSecondsBoosting(0);
        timeinSafe2 = 0;

        highScoreChecked = false;

        p1.Position = new Vector2(screen.Width/2 - 40, screen.Height - 125);
        p2.Position = new Vector2(screen.Width/2 + 40, screen.Height - 125);
        countQuiffUnlockPoints = false;

        // Removes orbs from the end backwards so each index stays valid, then forces the count to
        // 0.
        for (int i = enemiesNumber - 1; i >= 0; i--) {
            enemies.Remove(enemies[i]);
            enemiesNumber--;
        }
        enemiesNumber = 0;

        randomeffect = 0;

        // Pie and players go back to base size and colliders, undoing any effect cut short by the
        // round ending.
        thePie.Scale = 0.5f;
        thePie.colliderX = 32;
        thePie.colliderY = 32;

        p1.Scale = 1;
        p1.colliderX = 32;
        p1.colliderY = 32;

        p2.Scale = 1;
        p2.colliderX = 32;
        p2.colliderY = 32;

        // Blanket animation state clears so no blanket carries into the next round.
        blanket1.x = 0;
        blanket1.y = 0;
        blanket1.timer = 0;
        blanket1.animate = false;
        blanket1.deAnimate = false;

        // Leaves gameState at 0, the splash state; every caller shown sets its own state
        // afterwards.
        gameState = 0;
        score = 0;
        score2 = 0;

        spawnpickup = 0;
        doPickup = false;

        p1.speedtimer = 0;
        p2.speedtimer = 0;

        effecting = false;

        bigpieeffect = false;
        bigpietimer = maxbigpietimer;

        effectactive = false;
        orbawayeffect = false;
        orbawaytimer = maxorbawaytimer;

        smallsweepereffect = false;
        smallsweepertimer = maxsmallsweepertimer;

        picniceffect = false;
        picniceffecttimer = maxpicniceffecttimer;

        numberBlankets = 0;
        numberBlankets2 = 0;
        gamepaused = false;
        timeinSafe1 = 0;
        orbsdestroyed = 0;
        orbsdestroyed2 = 0;

        // Gauges refill: 450 for the power-up gauge, and 508 for the speed gauges with the sheet
        // scrolled back to 102.
        powerupgauge.horizSize = 450;
        speedgauge.horizSize = 508; //maximum of speedgauge.horizSize
        speedgauge.X = 102; //sprite sheet scroll point

        speedgauge2.horizSize = 508; //maximum of speedgauge.horizSize
        speedgauge2.X = 102; //sprite sheet scroll point

        text.counter = 0;
        text.startCounter = false;
        text.textID = 0;
        text.drawPoints = false;
        text.drawPie = false;
        text.drawSmall = false;
        text.drawOrb = false;
        text.drawBlanket = false;
    }

    //Gets the timer currently in use for display purposes
    public int getActiveTimer() {
        // When several flags are set the order is big pie, smaller sweeper, orbs away, picnic, and
        // 0 means none. Score-up has no case here.
        if (bigpieeffect)
            return 1;
        if (smallsweepereffect)
            return 2;
        if (orbawayeffect)
            return 3;
        if (picniceffect)
            return 4;
        return 0;
    }

    /// <summary>
    /// Background for the game-over screen: the scheme's background plus the safe zone, at the
    /// position and strip last set by the game-loop Draw.
    /// </summary>
    private void drawBackground() {
        switch (OptionScreen.colourScheme) {
            case 0: //red
                backgroundred.Draw(spriteBatch);
                break;
            case 1:
                backgroundblue.Draw(spriteBatch);
                break;
            case 2:
                backgroundgreen.Draw(spriteBatch);
                break;
            case 3:
                backgroundclassic.Draw(spriteBatch);
                break;
            case 4:
                backgroundquiff.Draw(spriteBatch);
                break;
            case 5:
                backgroundbigorb.Draw(spriteBatch);
                break;
            case 6:
                backgroundsilence.Draw(spriteBatch);
                break;
        }
        safezone.Draw(spriteBatch);
    }

    /// <summary>
    /// Callback for the storage selector. A connected device goes straight into CheckSaveData from
    /// here.
    /// </summary>
    private void GetDevice(IAsyncResult result) {
        device = Guide.EndShowStorageDeviceSelector(result);

        if (device != null && device.IsConnected) {
            CheckSaveData(device);
        }

        // A null device means the selector was cancelled. Setting triggerFirstSave again makes
        // menu state 1 show the selector on its next active frame. A failed save or load keeps
        // saveInProgress set while it re-prompts; with no device no CheckSaveData will clear it,
        // so it is cleared here.
        if (device == null) {
            triggerFirstSave = true; //No save device was selected, if a device is connected when signing in (ie. dashboard blade) we want to prompt the user
            saveInProgress = false;
        }
    }

    /// <summary>
    /// Loads an existing save into unlock flags, lifetime stats, scheme times and the leaderboard,
    /// or creates one with locked flags, zero stats and ten default entries. saveInProgress stays
    /// set through the work and a two-second wait, and any failure goes to HandleDevice.
    /// </summary>
    private void CheckSaveData(StorageDevice device) {
        try {
            saveInProgress = true; //Indicate to user that saving is in progress

            StorageContainer container = device.OpenContainer("Pie Collect Saves");
            FileStream fs;

            // The file is a fixed order of lines, each split on '|': unlock flags, lifetime stats,
            // scheme times, then one rank|name|score line per leaderboard entry.
            if (File.Exists(container.Path + "\\save.txt")) { // Read lines
                leaderboard = new Leaderboard(false);

                bool foundFlags = false;
                bool foundLifetimeInfo = false;
                bool foundCharTimes = false;
                fs = new FileStream(container.Path + "\\save.txt", FileMode.Open, FileAccess.Read);
                TextReader tr = new StreamReader(fs);
                String aLine = "";
                String flagLine = "";
                String lifetimeLine = "";
                String charTimesLine = "";

                // The three found flags walk the first three lines into their slots; every later
                // line is a leaderboard entry.
                while ((aLine = tr.ReadLine()) != null) {
                    if (!foundFlags && !foundLifetimeInfo && !foundCharTimes) {
                        flagLine = aLine;
                        foundFlags = true;
                    }
                    else if (foundFlags && !foundLifetimeInfo && !foundCharTimes) {
                        lifetimeLine = aLine;
                        foundLifetimeInfo = true;
                    }
                    else if (foundFlags && foundLifetimeInfo != false && !foundCharTimes) {
                        charTimesLine = aLine;
                        foundCharTimes = true;
                    }
                    else {
                        //Scores
                        String[] foundScores = aLine.Split('|');
                        // An entry line with fewer than three fields, or a non-numeric rank,
                        // throws and goes to HandleDevice.
                        leaderboard.createLeaderboardByEntry(Int32.Parse(foundScores[0]), foundScores[1], foundScores[2]);
                    }
                }
                // Parsing runs after reading, so a file with fewer than three lines passes an
                // empty string and Boolean.Parse or int.Parse throws into the catch.
                LoadFlags(flagLine);
                LoadLifetimeStats(lifetimeLine);
                LoadCharTimes(charTimesLine);

                tr.Close();
            }
            else { //I guess we don't have a save file for this
                //Generate data for it
                fs = new FileStream(container.Path + "\\save.txt", FileMode.CreateNew);
                TextWriter tw = new StreamWriter(fs);
                // Defaults: five locked flags, nine zero lifetime stats, seven zero scheme times,
                // then ten entries scoring 1000 down to 100 in steps of 100.
                tw.WriteLine("false|false|false|false|false"); 
                tw.WriteLine("0|0|0|0|0|0|0|0|0");
                tw.WriteLine("0|0|0|0|0|0|0");
                tw.WriteLine("1|SOLSAREN|1000");
                tw.WriteLine("2|SOLSAREN|900");
                tw.WriteLine("3|SOLSAREN|800");
                tw.WriteLine("4|SOLSAREN|700");
                tw.WriteLine("5|SOLSAREN|600");
                tw.WriteLine("6|SOLSAREN|500");
                tw.WriteLine("7|SOLSAREN|400");
                tw.WriteLine("8|SOLSAREN|300");
                tw.WriteLine("9|SOLSAREN|200");
                tw.WriteLine("10|SOLSAREN|100");

                leaderboard = new Leaderboard(true); //We want to wipe them in this function (as there is nothing here that will load or reset them)
                tw.Close(); //It's our new save file - nothing came before it! 
            }

            // The stream closes after the reader or writer on both branches, and the container is
            // disposed before the wait.
            fs.Close();
            container.Dispose();

            Thread.Sleep(2000); //just to debounce

            // Cleared only after the wait, so the saving overlay stays up and waiting saves hold
            // back for those two seconds.
            saveInProgress = false;
        }
        catch (Exception) {
            HandleDevice();
        }
    }

    /// <summary>
    /// Each of the five flags sets the current flag, the announced flag and the options slot
    /// together. Slots 2 to 6 follow the order green, classic, quiff, bigorb, silence, and
    /// Boolean.Parse accepts the lower-case words the saves write.
    /// </summary>
    private void LoadFlags(string flags) {
        String[] splitFlags = flags.Split('|');
        OptionScreen.unlocked[2] = wasGreenUnlocked = greenUnlocked  = Boolean.Parse(splitFlags[0]);
        OptionScreen.unlocked[3] = wasClassicUnlocked = classicUnlocked = Boolean.Parse(splitFlags[1]);
        OptionScreen.unlocked[4] = wasQuiffUnlocked = quiffUnlocked  = Boolean.Parse(splitFlags[2]);
        OptionScreen.unlocked[5] = wasBigorbUnlocked = bigorbUnlocked  = Boolean.Parse(splitFlags[3]);
        OptionScreen.unlocked[6] = wasSilenceUnlocked = silenceUnlocked  = Boolean.Parse(splitFlags[4]);
    }

    /// <summary>
    /// Field order must match the second line SaveNewScores writes. A missing or non-numeric field
    /// throws to the caller's catch.
    /// </summary>
    private void LoadLifetimeStats(string lifetime) {
        String[] splitLifetime = lifetime.Split('|');
        lifetimeScore = int.Parse(splitLifetime[0]);
        lifetimePlaytime = int.Parse(splitLifetime[1]);
        lifetimeNumPowerUps = int.Parse(splitLifetime[2]);
        lifetimeNumGames = int.Parse(splitLifetime[3]);
        lifetimeOrbsDeleted = int.Parse(splitLifetime[4]);
        lifetimePiesCollected = int.Parse(splitLifetime[5]);
        lifetimeSafeHaven = int.Parse(splitLifetime[6]);
        lifetimeSpeedBoosting = int.Parse(splitLifetime[7]);
        mostDevsImpressed = int.Parse(splitLifetime[8]);
    }

    /// <summary>
    /// Seven seconds totals in the order red, blue, green, classic, quiff, bigorb, silence, the
    /// order SaveNewScores writes them.
    /// </summary>
    private void LoadCharTimes(string charTimes) {
        String[] splitCharTimes = charTimes.Split('|');

        lifetimeRed = Int32.Parse(splitCharTimes[0]);
        lifetimeBlue = Int32.Parse(splitCharTimes[1]);
        lifetimeGreen = Int32.Parse(splitCharTimes[2]);
        lifetimeClassic = Int32.Parse(splitCharTimes[3]);
        lifetimeQuiff = Int32.Parse(splitCharTimes[4]);
        lifetimeBigorb = Int32.Parse(splitCharTimes[5]);
        lifetimeSilence = Int32.Parse(splitCharTimes[6]);
    }

    /// <summary>
    /// Keyboard callback: turns the typed text into exactly three upper-case characters, enters
    /// newHighScore under them, then saves the file directly.
    /// </summary>
    private void GetTextFromPlayer(IAsyncResult result) {
        String givenInitials = Guide.EndShowKeyboardInput(result);

        // Cancelled (null) or empty input falls back to the default name, of which only the first
        // three letters are kept.
        if (givenInitials == null) {
            givenInitials = "SOLSAREN";
        }

        if (givenInitials.Length == 0) {
            givenInitials = "SOLSAREN";
        }
        
        // Short input is left-padded to three characters, so "ab" becomes " ab" and then " AB".
        // Longer input is cut to its first three, so "abcd" gives "ABC".
        if (givenInitials.Length == 1) {
            givenInitials = "  " + givenInitials;
        }
        if (givenInitials.Length == 2) {
            givenInitials = " " + givenInitials;
        }

        givenInitials = givenInitials.Substring(0, 3);
        givenInitials = givenInitials.ToUpper();

        leaderboard.enterNewScore(newHighScore, givenInitials, true);
        SaveNewScores();
    }

    /// <summary>
    /// Rewrites the whole save file from current state in the layout CheckSaveData reads. It runs
    /// on threads from resetGame and the credits unlock, and directly from GetTextFromPlayer and
    /// HandleDevice2, and a failure goes to HandleDevice2.
    /// </summary>
    private void SaveNewScores() {
        try {
            // This blocks the calling thread until any other save or device check finishes,
            // because only one writer may hold the save file at a time. The lock lets only one
            // waiting save take the flag.
            lock (saveLock) {
                do {
                }
                while (saveInProgress);
                saveInProgress = true; //Indicate to user that saving is in progress
            }

            // In trial mode the unlock flags are cleared in memory before writing, so the file
            // records none of them.
            if (Guide.IsTrialMode) { //If trial mode - we shouldn't be saving achievement/unlock flags
                greenUnlocked = classicUnlocked = quiffUnlocked = bigorbUnlocked = silenceUnlocked = false;
            }
            StorageContainer container = device.OpenContainer("Pie Collect Saves");
            // FileMode.Create truncates an existing file, so the file holds only what is written
            // below.
            FileStream fs = new FileStream(container.Path + "\\save.txt", FileMode.Create);
            TextWriter tw = new StreamWriter(fs);

            // Booleans are lower-cased to match the default file that CheckSaveData creates.
            tw.WriteLine(greenUnlocked.ToString().ToLower() + "|" + classicUnlocked.ToString().ToLower() + "|" + quiffUnlocked.ToString().ToLower() + "|" +
                bigorbUnlocked.ToString().ToLower() + "|" + silenceUnlocked.ToString().ToLower());
            tw.WriteLine(lifetimeScore + "|" + lifetimePlaytime + "|" + lifetimeNumPowerUps + "|" +
                lifetimeNumGames + "|" + lifetimeOrbsDeleted + "|" + lifetimePiesCollected + "|" + lifetimeSafeHaven
                + "|" + lifetimeSpeedBoosting + "|" + mostDevsImpressed);
            tw.WriteLine(lifetimeRed + "|" + lifetimeBlue + "|" + lifetimeGreen + "|" + lifetimeClassic + "|"
                + lifetimeQuiff + "|" + lifetimeBigorb + "|" + lifetimeSilence);
            // Entries 1 to 10 of getTopScores become the rank lines, and index 0 is not written.
            String[] scores = leaderboard.getTopScores();
            for (int i = 1; i <= 10; ++i) {
                // Each entry from getTopScores is "name score". Splitting it at its last space
                // produces the "rank|name|score" layout that CheckSaveData splits, so a name
                // padded with spaces stays one field.
                int lastSpace = scores[i].LastIndexOf(' ');
                // Example: "  A 500" has its last space at index 3, giving the line "1|  A|500"
                // with the padded name kept whole.
                tw.WriteLine(i + "|" + scores[i].Substring(0, lastSpace) + "|" + scores[i].Substring(lastSpace + 1));
            }

            // Writer, then stream, then container are released before the wait.
            tw.Close();
            fs.Close();
            container.Dispose();

            Thread.Sleep(2000); //just to debounce

            // saveInProgress clears only after the wait, so the overlay and other waiting threads
            // see the save as running for two more seconds.
            saveInProgress = false;
        }
        catch (Exception) {
            HandleDevice2();
        }
    }

    /// <summary>
    /// Runs on its own thread: spins while a save is in progress, then shows the unlock popup for
    /// seven seconds.
    /// </summary>
    private void DisplayUnlockOverlay() {
        do {
        }
        while (saveInProgress);
        unlockInProgress = true;
        Thread.Sleep(7000);
        unlockInProgress = false;
    }

    /// <summary>
    /// Runs on its own thread from the pause menu. Draw shows the popup while the flag is set.
    /// </summary>
    private void DisplayP2PurchaseOverlay() {
        showP2PurchaseOverlay = true;
        Thread.Sleep(4000); //set longer than PopupOverlay coloration transition time
        showP2PurchaseOverlay = false;
    }

    /// <summary>
    /// Static, so it needs no GameMain instance; it stops whatever MediaPlayer is playing.
    /// </summary>
    public static void StopMusic() {
        MediaPlayer.Stop();
    }

    /// <summary>
    /// Any sign-out, from any state, returns to press start and shows the sign-in guide again.
    /// </summary>
    private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e) {
        signedIn = false;
        gameState = -1;
    }

    /// <summary>
    /// A disconnect of the chosen device returns to press start and sets both the sign-in guide and
    /// the device prompt to appear again.
    /// </summary>
    private void StorageDevice_DeviceChanged(object sender, EventArgs e) {
        if (!device.IsConnected) {
            signedIn = false;
            gameState = -1;
            triggerFirstSave = true; //It's possible that a new device will be connected to the first player - you don't want the device selector to appear new unless we are not saving a file
        }
    }

    //Twice deep error handling
    public void HandleDevice() {
        // Recovery after a failed load or leaderboard draw: spins until the Guide closes, drops
        // the device, reopens the selector with GetDevice as its callback, and returns to press
        // start. saveInProgress stays as it was until the new device loads or the selector is
        // cancelled.
        do {
        }while (Guide.IsVisible); //If this is getting called, the guide is already in use

        device = null; //Serious error, we lost the device - need to invalidate instance and reshow it
        stateObj = "Reprompt for Device for Player One";
        Guide.BeginShowStorageDeviceSelector(mainPlayer, GetDevice, stateObj);

        triggerFirstSave = true; //Bugfix for dash save device where you need to cancel and retry to bring up prompt

        gameState = -1;
    }

    public void HandleDevice2() {
        // Recovery after a failed save: prompts for a device like HandleDevice but keeps the
        // current state. It then calls SaveNewScores again, which waits until CheckSaveData for
        // the new device, or a cancelled selector, clears saveInProgress.
        do {
        }while (Guide.IsVisible); //If this is getting called, the guide is already in use

        device = null; //Serious error, we lost the device - need to invalidate instance and reshow it
        stateObj = "Reprompt for Device for Player One";
        Guide.BeginShowStorageDeviceSelector(mainPlayer, GetDevice, stateObj);

        SaveNewScores(); //This just gets it functional, experience regresses
    }

}
}
