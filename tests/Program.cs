// The test assembly is also the program that hosts GameMain for one scenario per process:
// `dotnet PieCollect.Tests.dll <scenario> [paid]`. MonoGame cannot make a second Game in a process.
using Microsoft.Xna.Framework.GamerServices;

namespace PieCollect.Tests
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Action<Driver> scenario = typeof(Scenarios).GetMethod(args[0]).CreateDelegate<Action<Driver>>();
            if (args.Contains("paid"))
                Guide.IsTrialMode = false;
            bool scriptEnded = false;
            using (GameMain game = new GameMain())
            {
                game.Components.Add(new Driver(game, 2, driver =>
                {
                    scenario(driver);
                    scriptEnded = true;
                }));
                try
                {
                    game.Run();
                    Console.WriteLine("gameEnded=" + !scriptEnded);
                }
                catch (Exception e)
                {
                    Console.WriteLine("crash=" + e.GetType().Name + ": " + e.Message.Replace('\n', ' '));
                }
            }
            Console.Out.Flush();
            Environment.Exit(0);
            return 0;
        }
    }
}
