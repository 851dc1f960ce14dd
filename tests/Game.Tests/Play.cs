// Runs the game as a player would: the example program in its own process, on a data folder of
// the test's own, fed typed commands; returns what it printed.
using System;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
    public sealed class Play : IDisposable
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        /// <summary>As a player enters level 1: the map's level button, then Fight.</summary>
        public const string Enter = "wait 2;click Level1;click FightButton;wait 0.5;";

        public Play() { Directory.CreateDirectory(DataPath); }

        public string Run(string commands)
        {
            var start = new ProcessStartInfo("dotnet", "exec \"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = DataPath,
            };
            start.Environment["GAME_DATA_PATH"] = DataPath;
            using (var p = Process.Start(start))
            {
                var error = p.StandardError.ReadToEndAsync();
                p.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output + error.Result;
            }
        }

        /// <summary>An int the game saved in PlayerPrefs.</summary>
        public int Saved(string key) => int.Parse(Saved(key, "i"));

        /// <summary>A string the game saved in PlayerPrefs.</summary>
        public string SavedText(string key) => Saved(key, "s");

        string Saved(string key, string type)
        {
            foreach (var line in File.ReadAllLines(Path.Combine(DataPath, "PlayerPrefs.txt")))
            {
                var parts = line.Split('\t');
                if (parts[0] == type && parts[1] == key) return parts[2];
            }
            throw new InvalidOperationException("not saved: " + key);
        }

        /// <summary>Changes a saved PlayerPrefs value between runs (an int, or a string).</summary>
        public void SetSaved(string key, object value)
        {
            string path = Path.Combine(DataPath, "PlayerPrefs.txt");
            var lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
                if (lines[i].Split('\t')[1] == key) lines[i] = (value is int ? "i" : "s") + "\t" + key + "\t" + value;
            File.WriteAllLines(path, lines);
        }

        public void Dispose() { try { Directory.Delete(DataPath, true); } catch (IOException) { } }
    }
}
