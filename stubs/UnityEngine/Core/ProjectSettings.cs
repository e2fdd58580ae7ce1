// Stands in for the Unity engine: the project's settings assets, read once from ProjectSettings/ProjectSettings.txt.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    internal static class ProjectSettings
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        internal static readonly Dictionary<string, int> sortingLayers = new Dictionary<string, int>();

        static ProjectSettings()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "ProjectSettings.txt");
            if (!File.Exists(file)) return;
            foreach (string rawLine in File.ReadAllLines(file))
            {
                string line = rawLine.Trim();
                int colon = line.IndexOf(':');
                if (line.StartsWith("#") || colon < 0) continue;
                string key = line.Substring(0, colon).Trim();
                string value = line.Substring(colon + 1).Trim();
                string[] words = key.Split(' ');
                if (words.Length == 2 && words[0] == "layer") layers[value] = int.Parse(words[1]);
                else if (words.Length == 2 && words[0] == "sortingLayer") sortingLayers[value] = int.Parse(words[1]);
                else values[key] = value;
            }
        }

        internal static string Value(string key)
        {
            return values.TryGetValue(key, out string value) ? value : null;
        }
    }
}
