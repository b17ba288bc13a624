// Stand-in for DOTween (DG.Tweening): a linear local-x tween that advances once a frame until done.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Transform target;
        internal float from;
        internal float to;
        internal float duration;
        internal float elapsed;
        bool playing = true;

        public bool IsPlaying()
        {
            return playing;
        }

        internal void Advance(float delta)
        {
            elapsed += delta;
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            target.localPosition = new Vector3(from + (to - from) * t, target.localPosition.y, target.localPosition.z);
            playing = t < 1f;
        }
    }

    public static class ShortcutExtensions
    {
        static readonly List<Tweener> running = new List<Tweener>();
        static bool hooked;

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.OnFrame(Advance);
            }
            var tween = new Tweener { target = target, from = target.localPosition.x, to = endValue, duration = duration };
            running.Add(tween);
            return tween;
        }

        static void Advance(float delta)
        {
            foreach (Tweener tween in running.ToArray())
            {
                tween.Advance(delta);
                if (!tween.IsPlaying())
                {
                    running.Remove(tween);
                }
            }
        }
    }
}
