using System.Collections.Generic;
using UnityEngine;

namespace SoundStates
{
    /// <summary>
    /// One sound channel of SoundManager (background music, effects, stacked effects, speech):
    /// plays tracks at its own volume. There is no audio output: the channel keeps which tracks
    /// it plays and its volume. On a looping channel a track plays until StopAll; on the others it
    /// ends after TrackLength seconds. Times are real seconds, as audio does not follow
    /// Time.timeScale.
    /// </summary>
    public class SoundChannel
    {
        /// <summary>
        /// Nominal length of a track on a channel that does not loop.
        /// </summary>
        public const float TrackLength = 3f;

        private class Entry
        {
            public SoundTrack Track;
            public float Start;
            public float End;
        }

        private readonly bool _loop;
        private readonly List<Entry> _entries = new List<Entry>();
        private float _volume = 1f;

        public SoundChannel(bool loop)
        {
            _loop = loop;
        }

        public void Play(SoundTrack track)
        {
            PlayWithDelay(track, 0f);
        }

        /// <summary>
        /// Starts the track after delay real seconds; the lite version may hold it back longer
        /// (SoundManager.LightVersionCurrentSoundDelay).
        /// </summary>
        public void PlayWithDelay(SoundTrack track, float delay)
        {
            float start = Time.realtimeSinceStartup + Mathf.Max(delay, SoundManager.LightVersionHold);
            _entries.Add(new Entry { Track = track, Start = start, End = _loop ? float.MaxValue : start + TrackLength });
        }

        /// <summary>
        /// Stops every track, delayed ones included.
        /// </summary>
        public void StopAll()
        {
            _entries.Clear();
        }

        public float GetVolume()
        {
            return _volume;
        }

        /// <summary>
        /// Clamped to 0..1 like an audio source's volume, so the bridge's 3 means full volume.
        /// </summary>
        public void SetVolume(float volume)
        {
            _volume = Mathf.Clamp01(volume);
        }
    }
}
