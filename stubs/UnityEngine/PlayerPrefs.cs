// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in a plain text file.
// The file is SECURITY_PLAYERPREFS when that environment variable is set, else Security/playerprefs.txt
// in the user's application-data folder. It is read on first use and written on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string loadedPath;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string PathNow()
        {
            string path = Environment.GetEnvironmentVariable("SECURITY_PLAYERPREFS");
            return string.IsNullOrEmpty(path)
                ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Security", "playerprefs.txt")
                : path;
        }

        static Dictionary<string, string> Values()
        {
            string path = PathNow();
            if (path != loadedPath)
            {
                loadedPath = path;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                        {
                            values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
            }
            return values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            Save();
        }

        static string Get(string key)
        {
            return Values().TryGetValue(key, out string value) ? value : null;
        }

        /// <summary>
        /// Values are untyped text here, so a key saved by SetFloat or SetString is parsed as an
        /// int and can throw, where Unity returns the default for a key of another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            string s = Get(key);
            return s == null ? defaultValue : int.Parse(s, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string s = Get(key);
            return s == null ? defaultValue : float.Parse(s, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key) ?? defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value); }

        public static bool HasKey(string key) { return Get(key) != null; }

        public static void DeleteAll()
        {
            Values().Clear();
            Save();
        }

        public static void Save()
        {
            string path = PathNow();
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            File.WriteAllLines(path, Values().Select(p => p.Key + "\t" + p.Value));
        }
    }
}
