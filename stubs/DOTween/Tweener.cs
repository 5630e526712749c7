// Stand-in for DOTween's Tweener (DG.Tweening): one transform property going from its value when the tween starts
// to the end value over the duration, shaped by the ease (default OutQuad, as DOTween's).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener : TweenBase
    {
        readonly Transform target;
        readonly float duration;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Func<Vector3, Vector3> startToEnd;
        Ease ease = Ease.OutQuad;
        float elapsed;
        bool started;
        Vector3 from;
        Vector3 to;

        // startToEnd gives the end value from the start value (taken at the first frame of the tween).
        internal Tweener(Transform target, float duration, Func<Vector3> getter, Action<Vector3> setter,
            Func<Vector3, Vector3> startToEnd)
        {
            this.target = target;
            this.duration = duration;
            this.getter = getter;
            this.setter = setter;
            this.startToEnd = startToEnd;
            DOTweenRunner.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener Play()
        {
            return this;
        }

        internal bool TargetGone
        {
            get { return target == null; }
        }

        internal override bool HasTarget(Transform target)
        {
            return this.target == target;
        }

        internal override bool Advance(float dt)
        {
            if (TargetGone)
            {
                return true;
            }
            if (!started)
            {
                started = true;
                from = getter();
                to = startToEnd(from);
            }
            elapsed += dt;
            if (duration <= 0 || elapsed >= duration)
            {
                setter(to);
                return true;
            }
            float f = Evaluate(ease, elapsed / duration);
            setter(new Vector3(
                from.x + (to.x - from.x) * f,
                from.y + (to.y - from.y) * f,
                from.z + (to.z - from.z) * f));
            return false;
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return 1 - (1 - t) * (1 - t);
                case Ease.OutSine:
                    return MathF.Sin(t * MathF.PI / 2);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    float u = t - 1;
                    return u * u * ((s + 1) * u + s) + 1;
                default:
                    // Any ease other than these four runs linearly here, while DOTween gives each
                    // of its eases its own curve.
                    return t;
            }
        }
    }
}
