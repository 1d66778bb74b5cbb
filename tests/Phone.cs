using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace MapRace.Tests
{
    /// <summary>
    /// Runs the app on the stand-in phone as a user does: commands in, screens out. Each Phone has
    /// a data folder of its own, kept across runs so that a restart sees the same data.
    /// </summary>
    public class Phone
    {
        public readonly string Home = Path.Combine(Path.GetTempPath(), "maprace-" + Guid.NewGuid().ToString("N"));
        public string GeocodeUrl = "http://127.0.0.1:9/none";
        public string Storage = "UseDevelopmentStorage=true";
        public string Culture = null;   // the phone's language, as LC_ALL: "de_DE.UTF-8" writes 15.5 as "15,5"

        public Phone()
        {
            Directory.CreateDirectory(Home);
        }

        public Output Run(params string[] commands)
        {
            return RunWith("", commands);
        }

        public Output RunWith(string args, params string[] commands)
        {
            var psi = new ProcessStartInfo("mono", "phone.exe " + args)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables["HOME"] = Home;
            psi.EnvironmentVariables["MAPRACE_STORAGE_CONNECTION_STRING"] = Storage;
            psi.EnvironmentVariables["MAPRACE_GEOCODE_URL"] = GeocodeUrl;
            if (Culture != null) psi.EnvironmentVariables["LC_ALL"] = Culture;
            using (Process p = Process.Start(psi))
            {
                var stdout = p.StandardOutput.ReadToEndAsync();
                var stderr = p.StandardError.ReadToEndAsync();
                p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
                p.StandardInput.Close();
                Assert.True(p.WaitForExit(120000), "the phone did not quit");
                var output = new Output(stdout.Result);
                Assert.True(p.ExitCode == 0, output.Text + stderr.Result);
                return output;
            }
        }
    }

    /// <summary>
    /// What the phone printed, with its screens.
    /// </summary>
    public class Output
    {
        public readonly string Text;
        public readonly List<string> Screens = new List<string>();

        public Output(string text)
        {
            Text = text;
            int start = 0;
            while ((start = text.IndexOf("--- screen\n", start)) >= 0)
            {
                int end = text.IndexOf("--- end", start);
                Screens.Add(text.Substring(start, end - start));
                start = end;
            }
        }

        public string Screen { get { return Screens.Last(); } }

        // the lines of screen n, the last one when n is negative
        string[] Lines(int screen)
        {
            return (screen < 0 ? Screen : Screens[screen]).Split('\n');
        }

        /// <summary>
        /// The line of view #id on the last screen; a dialog on top wins over what is under it.
        /// </summary>
        public string View(string id, int screen = -1)
        {
            return Lines(screen).LastOrDefault(l => l.TrimStart().StartsWith("#" + id + " ")) ?? "";
        }

        public List<string> Markers(int screen = -1)
        {
            return Lines(screen).Where(l => l.StartsWith("  marker ")).ToList();
        }

        public string Map(int screen = -1)
        {
            return Lines(screen).FirstOrDefault(l => l.StartsWith("map ")) ?? "";
        }

        public List<string> Dialogs(int screen = -1)
        {
            return Lines(screen).Where(l => l.StartsWith("dialog ")).ToList();
        }
    }
}
