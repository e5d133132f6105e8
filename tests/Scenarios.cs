// Scenarios run by Program in a process of their own, each printing what it observed.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PieCollect.Tests
{
    public static class Scenarios
    {
        public static void Startup(Driver d)
        {
            d.Frame(5);
            d.Report("backbuffer", d.Main.GraphicsDevice.PresentationParameters.BackBufferWidth + "x" + d.Main.GraphicsDevice.PresentationParameters.BackBufferHeight);
            d.Report("font", d.Get<SpriteFont>("font") != null);
            d.Report("state", d.State);
            d.StartToMenu();
            d.Report("menu", d.State);
            d.Screenshot("/tmp/menu.png");
        }
    }
}
