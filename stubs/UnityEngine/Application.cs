// Stand-in for the game engine (Unity), not the engine itself: saved preferences, the application,
// sign-in and URL escaping, with only the members that the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Kept for real in one plain text file, a "key=value" line each.
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";

        // Read from the file on first use after a launch (Engine.Reset).
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int at = line.LastIndexOf('=');
                            values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(path, lines);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        // Set by Quit: the host ends its run; a test process goes on.
        public static bool quitRequested;

        public static void OpenURL(string url)
        {
            Console.WriteLine("open URL: " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    // Sign-in is not rebuilt: it is asked, and answers not signed in.
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
    }

    public class LocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("sign-in: asked; not signed in");
            callback(false);
        }
    }

    public static class WWW
    {
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }
}
