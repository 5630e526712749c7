// Stand-in for DOTween's Transform shortcuts (DG.Tweening): DOScale (localScale), DORotate (world Euler angles),
// DOMoveX / DOMoveY (world position) and DOKill (kills the transform's tweens and the sequences holding them).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return new Tweener(t, duration, () => t.localScale, v => t.localScale = v, start => endValue);
        }

        /// <summary>
        /// mode is ignored here. The Euler angles always go straight from their current values to
        /// endValue, which matches how FastBeyond360 turns in DOTween.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration,
            RotateMode mode)
        {
            return new Tweener(t, duration, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), start => endValue);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            return new Tweener(t, duration, () => new Vector3(t.position.x, 0, 0), v =>
            {
                Vector3 p = t.position;
                p.x = v.x;
                t.position = p;
            }, start => new Vector3(endValue, 0, 0));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return new Tweener(t, duration, () => new Vector3(0, t.position.y, 0), v =>
            {
                Vector3 p = t.position;
                p.y = v.y;
                t.position = p;
            }, start => new Vector3(0, endValue, 0));
        }

        public static void DOKill(this Transform t)
        {
            DOTweenRunner.Kill(t);
        }
    }
}
