// Stand-in for DOTween (DG.Tweening): DOTween.Sequence(), the Ease and RotateMode enums, the common base of
// Tweener and Sequence, and the hidden runner that advances every playing tween by Time.deltaTime each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        InQuad,
        OutQuad,
        OutSine,
        OutBack
    }

    public enum RotateMode
    {
        FastBeyond360
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            DOTweenRunner.Add(sequence);
            return sequence;
        }
    }

    // Tweens play on their own from creation (as DOTween's auto play does) until they end or are killed; a tween
    // appended to a sequence is played by the sequence instead.
    public abstract class TweenBase
    {
        internal bool killed;
        internal bool inSequence;

        // Advances by dt; true when finished.
        internal abstract bool Advance(float dt);

        internal abstract bool HasTarget(Transform target);
    }

    // Hidden object that advances the tweens (re-created if a scene load or reset removed it).
    internal class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner instance;

        readonly List<TweenBase> tweens = new List<TweenBase>();

        internal static void Add(TweenBase tween)
        {
            if (instance == null)
            {
                instance = new GameObject("[DOTween]").AddComponent<DOTweenRunner>();
            }
            instance.tweens.Add(tween);
        }

        internal static void Kill(Transform target)
        {
            if (instance == null)
            {
                return;
            }
            foreach (TweenBase tween in instance.tweens)
            {
                if (tween.HasTarget(target))
                {
                    tween.killed = true;
                }
            }
        }

        void Update()
        {
            float dt = Time.deltaTime;
            foreach (TweenBase tween in tweens.ToArray())
            {
                if (!tween.killed && !tween.inSequence && tween.Advance(dt))
                {
                    tween.killed = true;
                }
            }
            tweens.RemoveAll(t => t.killed || t.inSequence);
        }
    }
}
