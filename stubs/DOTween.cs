// Small working replacement of DOTween's tween component, written from the game's calls: a tween
// moves, turns or scales its object from where it stood at Awake to endValue over duration
// seconds of scaled time, and invokes onComplete at its end.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType { Move, Rotate, Scale }
}

namespace DG.Tweening
{
    public class Tween
    {
        public object id;
        readonly Transform target;
        readonly DOTweenAnimationType type;
        readonly Vector3 from, to;
        readonly float duration;
        float elapsed;
        internal bool playing, complete;
        internal Action onComplete;

        internal Tween(Transform target, DOTweenAnimationType type, Vector3 to, float duration)
        {
            this.target = target;
            this.type = type;
            this.to = to;
            this.duration = duration;
            from = type == DOTweenAnimationType.Move ? target.position
                : type == DOTweenAnimationType.Rotate ? target.rotation.eulerAngles : target.localScale;
        }

        internal void Advance(float deltaTime)
        {
            if (!playing) return;
            elapsed = Math.Min(elapsed + deltaTime, duration);
            bool done = elapsed >= duration - 1e-4f;
            Set(done ? 1 : elapsed / duration);
            if (!done) return;
            playing = false;
            complete = true;
            onComplete?.Invoke();
        }

        internal void Rewind()
        {
            elapsed = 0;
            playing = complete = false;
            Set(0);
        }

        void Set(float k)
        {
            var value = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
            if (type == DOTweenAnimationType.Move) target.position = value;
            else if (type == DOTweenAnimationType.Rotate) target.rotation = Quaternion.Euler(value);
            else target.localScale = value;
        }
    }

    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public Vector3 endValue;
        public float duration = 1;
        public UnityEvent onComplete = new UnityEvent();
        public Tween tween;

        void Awake()
        {
            tween = new Tween(transform, animationType, endValue, duration) { onComplete = onComplete.Invoke };
        }

        void Update() => tween.Advance(Time.deltaTime);

        /// <summary>Plays this object's tweens; a completed one stays at its end until rewound.</summary>
        public void DOPlay()
        {
            foreach (var animation in GetComponents<DOTweenAnimation>()) animation.tween.playing = !animation.tween.complete;
        }

        public void DOPlayById(string id)
        {
            foreach (var animation in GetComponents<DOTweenAnimation>())
                if (Equals(animation.tween.id, id)) animation.tween.playing = !animation.tween.complete;
        }

        /// <summary>Puts this object's tweens back at their start, paused.</summary>
        public void DORewind()
        {
            foreach (var animation in GetComponents<DOTweenAnimation>()) animation.tween.Rewind();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var runner = target.GetComponent<ScaleTweens>() ?? target.gameObject.AddComponent<ScaleTweens>();
            runner.tween = new Tween(target, DOTweenAnimationType.Scale, endValue, duration) { playing = true };
            return runner.tween;
        }
    }

    /// <summary>Runs the tween that DOScale started on its object, as DOTween's own updater would.</summary>
    public class ScaleTweens : MonoBehaviour
    {
        internal Tween tween;
        void Update() => tween?.Advance(Time.deltaTime);
    }
}
