// Small working replacement of DOTween (DG.Tweening): the transform tweens the game calls, linear,
// with loops, ticked each frame by a kept "[DOTween]" component of its own.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public class Tweener
    {
        readonly Transform target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float elapsed;
        int loops = 1, loopsDone;
        LoopType loopType;

        /// <summary>begin reads the start value when the tween first runs and gives the setter for a progress 0..1.</summary>
        internal Tweener(Transform target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            DOTweenComponent.Add(this);
        }

        /// <summary>-1 loops forever; Yoyo runs every other loop backwards.</summary>
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>False once the tween has ended or its target is gone.</summary>
        internal bool Tick(float deltaTime)
        {
            if (target == null) return false;
            apply ??= begin();
            elapsed += deltaTime;
            while (elapsed >= duration)
            {
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops)
                {
                    apply(Progress(loopsDone - 1, 1));
                    return false;
                }
                elapsed -= duration;
            }
            apply(Progress(loopsDone, elapsed / duration));
            return true;
        }

        float Progress(int loop, float t) => loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) => new Tweener(target, duration, () =>
        {
            float from = target.localPosition.y;
            return t =>
            {
                Vector3 position = target.localPosition;
                position.y = from + (endValue - from) * t;
                target.localPosition = position;
            };
        });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => new Tweener(target, duration, () =>
        {
            Vector3 from = target.localScale;
            return t => target.localScale = Vector3.Lerp(from, endValue, t);
        });
    }

    class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            instance.tweens.Add(tween);
        }

        void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (!tween.Tick(Time.deltaTime)) tweens.Remove(tween);
            }
        }
    }
}
