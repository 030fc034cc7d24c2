// Stand-in for DOTween (DG.Tweening): tweens advanced each frame in scaled time by a runner on their target.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    // Only the ease the game uses: every tween here is linear.
    public enum Ease { Linear }

    // LocalAxisAdd: the end value is added around the local axes.
    public enum RotateMode { LocalAxisAdd }

    public class Tween
    {
        private readonly Object target;
        private readonly float duration;
        private readonly System.Action<float> apply;   // gets the part of the current loop done, 0..1
        private int loops = 1;
        private float position;
        private bool playing = true;
        internal bool killed;

        internal Tween(Component target, float duration, System.Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            TweenRunner runner = target.GetComponent<TweenRunner>();
            if (runner == null)
            {
                runner = target.gameObject.AddComponent<TweenRunner>();
            }
            runner.tweens.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            return this;
        }

        // -1 loops forever.
        public Tween SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public bool IsPlaying()
        {
            return playing;
        }

        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops) return duration;
            return loops < 0 ? Mathf.Infinity : duration * loops;
        }

        // Time position including loops; setting it moves the target there at once.
        public float fullPosition
        {
            get { return position; }
            set
            {
                float full = Duration();
                position = Mathf.Clamp(value, 0f, full);
                if (position >= full) playing = false;
                apply(duration <= 0f || position >= full ? 1f : position % duration / duration);
            }
        }

        internal void Play()
        {
            playing = position < Duration();
        }

        internal void Pause()
        {
            playing = false;
        }

        internal void Advance(float deltaTime)
        {
            if (target == null) killed = true;
            if (killed || !playing) return;
            fullPosition = position + deltaTime;
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        internal List<Tween> tweens = new List<Tween>();

        private void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.Advance(Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Quaternion start = target.localRotation;
            return new Tween(target, duration, p => target.localRotation = start * Quaternion.Euler(endValue * p));
        }
    }
}
