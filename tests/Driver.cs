// Test helper: runs a scenario script beside GameMain, one game Update at a time, drives the
// virtual pads, reads the game's fields and prints what it observed as key=value lines.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PieCollect.Tests
{
    public class Driver : DrawableGameComponent
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public readonly GameMain Main;
        public Pads Pads;
        readonly int padCount;
        readonly Action<Driver> script;
        readonly SemaphoreSlim toScript = new SemaphoreSlim(0), toGame = new SemaphoreSlim(0);
        readonly List<(string text, Vector2 position, float scale, bool rightAligned, double[] result)> reads = new();
        bool finished, waitingForTick;

        public Driver(GameMain game, int padCount, Action<Driver> script) : base(game)
        {
            Main = game;
            this.padCount = padCount;
            this.script = script;
        }

        public override void Initialize()
        {
            base.Initialize();
            Pads = new Pads(padCount);
            new Thread(() =>
            {
                toScript.Wait();
                try { script(this); }
                catch (Exception e) { Report("error", e.GetType().Name + ": " + e.Message.Replace('\n', ' ')); }
                finished = true;
                toGame.Release();
            }) { IsBackground = true }.Start();
        }

        public override void Update(GameTime gameTime)
        {
            if (finished)
            {
                Game.Exit();
                return;
            }
            // MonoGame reads SDL's input once a tick, and a tick that catches up runs several
            // updates: after a pad change the script waits for the next tick, so that the game's
            // update before each later step has seen it.
            if (waitingForTick)
                return;
            toScript.Release();
            toGame.Wait();
            if (Pads.Changed)
            {
                Pads.Changed = false;
                waitingForTick = true;
            }
        }

        /// <summary>Lets the game run n updates.</summary>
        public void Frame(int n = 1)
        {
            for (int i = 0; i < n; i++)
            {
                toGame.Release();
                toScript.Wait();
            }
        }

        public void WaitFor(Func<bool> condition, int maxFrames, string what)
        {
            for (int i = 0; !condition(); i++)
            {
                if (i >= maxFrames)
                    throw new TimeoutException("waited " + maxFrames + " frames for " + what);
                Frame();
            }
        }

        public void Report(string key, object value)
        {
            Console.WriteLine(key + "=" + value);
        }

        /// <summary>A field of GameMain, or of what it holds, by a dotted path such as "OptionScreen.HtPP".</summary>
        public T Get<T>(string path)
        {
            object target = Main;
            foreach (string name in path.Split('.'))
                target = target.GetType().GetField(name, Fields).GetValue(target);
            return (T)target;
        }

        public void Set(string path, object value)
        {
            int dot = path.LastIndexOf('.');
            object target = dot < 0 ? Main : Get<object>(path.Substring(0, dot));
            target.GetType().GetField(path.Substring(dot + 1), Fields).SetValue(target, value);
        }

        public int State => Main.gameState;

        public void Hold(int pad, Pad button) => Pads.Button(pad, button, true);

        public void Release(int pad, Pad button) => Pads.Button(pad, button, false);

        /// <summary>Presses and releases a button, a few updates each, as a player would.</summary>
        public void Tap(int pad, Pad button)
        {
            Hold(pad, button);
            Frame(3);
            Release(pad, button);
            Frame(3);
        }

        /// <summary>Pushes the left stick one way for a few updates and lets it go.</summary>
        public void Flick(int pad, float x, float y)
        {
            Pads.Stick(pad, x, y);
            Frame(3);
            Pads.Stick(pad, 0, 0);
            Frame(3);
        }

        /// <summary>Splash, press-start screen and menu, with the save loaded, as one pad's player does it.</summary>
        public void StartToMenu(int pad = 0)
        {
            WaitFor(() => State == 0, 600, "the splash");
            Tap(pad, Pad.A);
            WaitFor(() => State == -1, 60, "the press-start screen");
            Tap(pad, Pad.Start);
            WaitFor(() => State == 1, 60, "the menu");
            WaitSaved();
        }

        public void WaitSaved()
        {
            Frame(2);
            WaitFor(() => Get<object>("leaderboard") != null && !Get<bool>("saveInProgress"), 600, "the save data");
        }

        /// <summary>Moves a menu's cursor (by its index field, such as "Pause.cursorindex") down to an entry and chooses it with A.</summary>
        public void Pick(string cursor, int entry, int pad = 0)
        {
            for (int i = 0; i < 8 && Get<int>(cursor) != entry; i++)
                Flick(pad, 0, -1);
            if (Get<int>(cursor) != entry)
                throw new InvalidOperationException(cursor + " never reached " + entry);
            Tap(pad, Pad.A);
        }

        /// <summary>Steers a player with the left stick until its centre reaches the target or the round stops.</summary>
        public bool SteerTo(int pad, string player, Func<Vector2> target, int maxFrames = 900, Func<bool> done = null)
        {
            for (int i = 0; i < maxFrames && State == 2 && (done == null || !done()); i++)
            {
                Vector2 centre = Get<Vector2>(player + ".Position") + new Vector2(16, 16);
                Vector2 way = target() - centre;
                if (way.Length() < 4)
                    break;
                way.Normalize();
                Pads.Stick(pad, way.X, -way.Y);
                Frame();
            }
            Pads.Stick(pad, 0, 0);
            Frame();
            return State == 2;
        }

        public Vector2 PieCentre()
        {
            return Get<Vector2>("thePie.Position") + new Vector2(Get<int>("thePie.colliderX") / 2f, Get<int>("thePie.colliderY") / 2f);
        }

        /// <summary>Collects the pie with player one's pad; returns the score after it.</summary>
        public int CollectPie(int pad = 0, string player = "p1", string scoreField = "score")
        {
            int before = Get<int>(scoreField);
            for (int tries = 0; tries < 5 && Get<int>(scoreField) == before && State == 2; tries++)
                SteerTo(pad, player, PieCentre, 900, () => Get<int>(scoreField) != before);
            return Get<int>(scoreField);
        }

        /// <summary>Chases an orb with player one until the round ends. While the orb cannot end
        /// the round (in its spawn grace, or with orbs away on) the player keeps clear of it.</summary>
        public void RunIntoOrb(int pad = 0)
        {
            for (int i = 0; i < 3600 && State == 2; i++)
            {
                // With no orb on the field, the next pie brings one.
                List<Enemy> orbs = Get<List<Enemy>>("enemies");
                Enemy orb = orbs.FirstOrDefault(e => !e.drawgodmode) ?? orbs.FirstOrDefault();
                Vector2 way = (orb == null ? PieCentre() : orb.Position + new Vector2(8, 8)) - (Get<Vector2>("p1.Position") + new Vector2(16, 16));
                if (orb != null && (orb.drawgodmode || Get<bool>("orbawayeffect")))
                    way = way.Length() < 64 ? -way : Vector2.Zero;
                if (way != Vector2.Zero)
                    way.Normalize();
                Pads.Stick(pad, way.X, -way.Y);
                Frame();
            }
            Pads.Stick(pad, 0, 0);
            Frame();
            WaitFor(() => State == 3, 1, "the game over");
        }

        /// <summary>How well the screen shows this text drawn in the game's font, from 0 to 1.</summary>
        public double Shows(string text, float x, float y, float scale = 1f, bool rightAligned = false)
        {
            double[] result = new double[] { -1 };
            lock (reads)
                reads.Add((text, new Vector2(x, y), scale, rightAligned, result));
            WaitFor(() => result[0] >= 0, 120, "a drawn frame");
            return result[0];
        }

        public override void Draw(GameTime gameTime)
        {
            waitingForTick = false;
            lock (reads)
            {
                if (reads.Count == 0)
                    return;
                int width = GraphicsDevice.PresentationParameters.BackBufferWidth, height = GraphicsDevice.PresentationParameters.BackBufferHeight;
                Color[] screen = new Color[width * height];
                GraphicsDevice.GetBackBufferData(screen);
                SpriteFont font = Get<SpriteFont>("font");
                foreach (var read in reads)
                {
                    Vector2 position = read.position;
                    if (read.rightAligned)
                        position.X -= font.MeasureString(read.text).X * read.scale;
                    Color[] mine = new Color[width * height];
                    using (RenderTarget2D target = new RenderTarget2D(GraphicsDevice, width, height))
                    using (SpriteBatch batch = new SpriteBatch(GraphicsDevice))
                    {
                        GraphicsDevice.SetRenderTarget(target);
                        GraphicsDevice.Clear(Color.Black);
                        batch.Begin();
                        batch.DrawString(font, read.text, position, Color.White, 0, Vector2.Zero, read.scale, SpriteEffects.None, 0);
                        batch.End();
                        GraphicsDevice.SetRenderTarget(null);
                        target.GetData(mine);
                    }
                    // Text pixels: more than half covered in my drawing, and more than half way from the
                    // background (the median of the pixels my drawing leaves bare) to white on the screen.
                    Vector2 size = font.MeasureString(read.text) * read.scale;
                    Rectangle box = Rectangle.Intersect(new Rectangle((int)position.X - 4, (int)position.Y - 4, (int)size.X + 8, (int)size.Y + 8), new Rectangle(0, 0, width, height));
                    List<int> bare = new List<int>();
                    for (int y = box.Top; y < box.Bottom; y++)
                        for (int x = box.Left; x < box.Right; x++)
                            if (mine[y * width + x].R == 0)
                                bare.Add(screen[y * width + x].R);
                    bare.Sort();
                    int background = bare.Count == 0 ? 0 : bare[bare.Count / 2];
                    // Screens that are not cleared between frames build their text up towards white, so
                    // the best of three coverage thresholds for my drawing counts.
                    double best = 0;
                    foreach (int threshold in new[] { 20, 64, 127 })
                    {
                        int both = 0, either = 0;
                        for (int y = box.Top; y < box.Bottom; y++)
                            for (int x = box.Left; x < box.Right; x++)
                            {
                                Color shownColour = screen[y * width + x];
                                bool drawn = mine[y * width + x].R > threshold;
                                bool shown = shownColour.R == shownColour.G && shownColour.G == shownColour.B && (shownColour.R - background) * 2 > 255 - background;
                                if (drawn && shown)
                                    both++;
                                if (drawn || shown)
                                    either++;
                            }
                        best = Math.Max(best, either == 0 ? 0 : (double)both / either);
                    }
                    read.result[0] = best;
                }
                reads.Clear();
            }
        }
    }
}
