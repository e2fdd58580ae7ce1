// Stands in for the Android Native Audio plugin: music players (a device that plays nothing; keeps each track's state).
using System.Collections.Generic;
using UnityEngine;

public static class ANAMusic
{
    public class MusicTrack
    {
        public string Path { get; internal set; }
        public bool Playing { get; internal set; }
        public bool Looping { get; internal set; }
        public bool PlayInBackground { get; internal set; }
        public int PositionMs { get; internal set; }
        public float LeftVolume { get; internal set; } = 1f;
        public float RightVolume { get; internal set; } = 1f;
        internal bool PausedByPauseAll;
    }

    private static readonly List<MusicTrack> tracks = new List<MusicTrack>();

    // Track ids are 1, 2, 3... in load order: Tracks[id - 1].
    public static IReadOnlyList<MusicTrack> Tracks
    {
        get { return tracks; }
    }

    static ANAMusic()
    {
        EngineHost.Resetting += () => tracks.Clear();
    }

    public static MusicTrack Track(int id)
    {
        return tracks[id - 1];
    }

    public static int load(string path)
    {
        tracks.Add(new MusicTrack { Path = path });
        return tracks.Count;
    }

    public static void setPlayInBackground(int id, bool playInBackground)
    {
        Track(id).PlayInBackground = playInBackground;
    }

    public static void setVolume(int id, float leftVolume, float rightVolume)
    {
        Track(id).LeftVolume = leftVolume;
        Track(id).RightVolume = rightVolume;
    }

    public static void seekTo(int id, int milliseconds)
    {
        Track(id).PositionMs = milliseconds;
    }

    public static void setLooping(int id, bool looping)
    {
        Track(id).Looping = looping;
    }

    public static void play(int id)
    {
        // This only sets flags, so PositionMs stays where seekTo left it, unlike the plugin, whose
        // player position moves on as the track plays.
        Track(id).Playing = true;
        Track(id).PausedByPauseAll = false;
    }

    public static void pause(int id)
    {
        Track(id).Playing = false;
        Track(id).PausedByPauseAll = false;
    }

    public static void pauseAll()
    {
        foreach (MusicTrack track in tracks)
        {
            if (track.Playing)
            {
                track.Playing = false;
                track.PausedByPauseAll = true;
            }
        }
    }

    public static void resumeAll()
    {
        foreach (MusicTrack track in tracks)
        {
            if (track.PausedByPauseAll)
            {
                track.Playing = true;
                track.PausedByPauseAll = false;
            }
        }
    }
}
