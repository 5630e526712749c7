// Stand-in for DOTween's Sequence (DG.Tweening): appended tweens and callbacks, played one after another; it stops
// when the object of one of its tweens has been destroyed.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Sequence : TweenBase
    {
        readonly List<Tweener> tweens = new List<Tweener>();
        readonly List<TweenCallback> callbacks = new List<TweenCallback>();
        int current;

        internal Sequence()
        {
        }

        public Sequence Append(Tweener tween)
        {
            tween.inSequence = true;
            tweens.Add(tween);
            callbacks.Add(null);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            tweens.Add(null);
            callbacks.Add(callback);
            return this;
        }

        public Sequence Play()
        {
            return this;
        }

        internal override bool HasTarget(Transform target)
        {
            foreach (Tweener tween in tweens)
            {
                if (tween != null && tween.HasTarget(target))
                {
                    return true;
                }
            }
            return false;
        }

        internal override bool Advance(float dt)
        {
            while (current < tweens.Count)
            {
                if (tweens[current] != null)
                {
                    if (tweens[current].TargetGone)
                    {
                        return true;
                    }
                    if (!tweens[current].Advance(dt))
                    {
                        return false;
                    }
                    // Time left over when a tween ends is dropped, so the next tween starts with
                    // no progress this frame. A DOTween sequence runs on one continuous timeline
                    // instead.
                    dt = 0;
                }
                else
                {
                    callbacks[current]();
                }
                current++;
                if (killed)
                {
                    return true;
                }
            }
            return true;
        }
    }
}
