// Stand-in for the Spine animation runtime (Spine, Spine.Unity). Skeleton data is a list of named
// animations with durations and named events at given times, set by whoever builds the scene.
// Time moves as the SkeletonGraphic updates; Complete and Event are raised as their times pass.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class EventData
    {
        public string name;
    }

    public class Event
    {
        public EventData data;
        public float time;
    }

    public class Animation
    {
        public string name;
        public float duration;
        public readonly List<Event> events = new List<Event>();

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }
    }

    public class SkeletonData
    {
        public readonly List<Animation> animations = new List<Animation>();

        public Animation FindAnimation(string animationName)
        {
            return animations.Find(a => a.name == animationName);
        }
    }

    public class AnimationStateData
    {
        public SkeletonData skeletonData;
    }

    public class TrackEntry
    {
        public Animation animation;
        public bool loop;
        internal float trackTime;
        internal bool finished;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(AnimationStateData data)
        {
            Data = data;
        }

        public AnimationStateData Data { get; }

        public float TimeScale = 1f;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = Data.skeletonData.FindAnimation(animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            }
            var entry = new TrackEntry { animation = animation, loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            tracks.Remove(trackIndex);
        }

        /// <summary>A finished non-looping entry stays current until it is cleared or replaced.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            return tracks.TryGetValue(trackIndex, out TrackEntry entry) ? entry : null;
        }

        public void Update(float delta)
        {
            foreach (int track in new List<int>(tracks.Keys))
            {
                Advance(track, delta * TimeScale);
            }
        }

        void Advance(int track, float delta)
        {
            TrackEntry entry = GetCurrent(track);
            if (entry == null || entry.finished)
            {
                return;
            }
            float from = entry.trackTime;
            float to = from + delta;
            float duration = Math.Max(entry.animation.duration, 0.0001f);
            foreach (Event e in entry.animation.events)
            {
                float at = e.time + (float)Math.Floor(from / duration) * duration;
                if (at >= from && at < to && GetCurrent(track) == entry)
                {
                    Event?.Invoke(entry, e);
                }
            }
            if (GetCurrent(track) != entry)
            {
                return;
            }
            entry.trackTime = to;
            if (Math.Floor(to / duration) > Math.Floor(from / duration))
            {
                if (!entry.loop)
                {
                    entry.finished = true;
                }
                Complete?.Invoke(entry);
            }
        }
    }
}

namespace Spine.Unity
{
    using UnityEngine;

    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        public SkeletonData skeletonData = new SkeletonData();
        public float timeScale = 1f;
        [NonSerialized] Spine.AnimationState state;

        public Spine.AnimationState AnimationState
        {
            get { return state ?? (state = new Spine.AnimationState(new AnimationStateData { skeletonData = skeletonData })); }
        }

        void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
        }
    }
}
