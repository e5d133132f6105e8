// Test helper: runs one scenario of Scenarios in a process of its own (GameMain once per process),
// with its own data folder, and gives back what it printed. Tests that read the same run share it.
using System.Collections.Concurrent;
using System.Diagnostics;

namespace PieCollect.Tests
{
    public static class GameRun
    {
        static readonly ConcurrentDictionary<string, Lazy<Dictionary<string, string>>> runs = new();

        public static Dictionary<string, string> Of(string scenario, bool paid = false)
        {
            return runs.GetOrAdd(scenario + (paid ? " paid" : ""), key => new Lazy<Dictionary<string, string>>(() => Run(scenario, paid))).Value;
        }

        static Dictionary<string, string> Run(string scenario, bool paid)
        {
            // A display of its own: the game asks for its storage device only while its window is
            // active, and windows sharing a display take the focus from one another.
            using (Process display = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -screen 0 1024x768x24 -nolisten tcp") { RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                display.StandardError.ReadToEndAsync();
                ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
                start.ArgumentList.Add(typeof(Program).Assembly.Location);
                start.ArgumentList.Add(scenario);
                if (paid)
                    start.ArgumentList.Add("paid");
                start.Environment["DISPLAY"] = ":" + display.StandardOutput.ReadLine();
                start.Environment["XDG_DATA_HOME"] = Directory.CreateTempSubdirectory("piecollect-").FullName;
                start.Environment["ALSOFT_DRIVERS"] = "null";
                try
                {
                    using (Process process = Process.Start(start))
                    {
                        Task<string> output = process.StandardOutput.ReadToEndAsync();
                        Task<string> errors = process.StandardError.ReadToEndAsync();
                        if (!process.WaitForExit(180000))
                            process.Kill(true);
                        Dictionary<string, string> seen = output.Result.Split('\n').Where(line => line.Contains('='))
                            .Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1].TrimEnd('\r'));
                        if (seen.ContainsKey("error") || seen.ContainsKey("crash") || !seen.ContainsKey("gameEnded"))
                            throw new Exception(scenario + " did not run through:\n" + output.Result + errors.Result);
                        return seen;
                    }
                }
                finally
                {
                    display.Kill();
                }
            }
        }
    }
}
