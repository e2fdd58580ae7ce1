// Stands in for the Android Native Audio plugin: the sound pool (a device that plays nothing; records what was played).
using System.Collections.Generic;
using UnityEngine;

public static class AndroidNativeAudio
{
    private static readonly List<string> loadedPaths = new List<string>();
    private static readonly List<string> played = new List<string>();
    private static int lastStreamId;

    // The paths of the files played, in play order.
    public static IReadOnlyList<string> PlayedPaths
    {
        get { return played; }
    }

    static AndroidNativeAudio()
    {
        EngineHost.Resetting += () =>
        {
            loadedPaths.Clear();
            played.Clear();
            lastStreamId = 0;
        };
    }

    public static void makePool(int maxStreams)
    {
    }

    public static int load(string path, bool usePersistentDataPath)
    {
        loadedPaths.Add(path);
        return loadedPaths.Count;
    }

    // The path a file id was loaded from, or null.
    public static string Path(int fileId)
    {
        return fileId >= 1 && fileId <= loadedPaths.Count ? loadedPaths[fileId - 1] : null;
    }

    public static int play(int fileId, float leftVolume, float rightVolume, int priority, int loop, float rate)
    {
        string path = Path(fileId);
        if (path == null)
        {
            return -1;
        }
        played.Add(path);
        lastStreamId++;
        return lastStreamId;
    }
}
