// Stand-in for DOTween (DG.Tweening), the tween engine the game's scripts chain everywhere: a small
// working replacement written for this project from its callers, not DOTween's code. Tweens run on
// the engine stand-in's loop (Host), each from the value it finds when it first runs.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InElastic, OutBounce, OutQuad }

    public class Tween
    {
        internal Object target;
        internal float duration, elapsed;
        internal bool independentUpdate, finished;
        internal Ease ease = Ease.OutQuad;
        internal Func<Action<float>> setup;
        internal TweenCallback onUpdate, onStepComplete, onComplete;
        Action<float> apply;

        internal void Update(float dt)
        {
            if (target == null)
            {
                // Its target was destroyed: it stops without a word.
                finished = true;
                return;
            }
            if (apply == null)
                apply = setup();
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(Evaluate(t));
            Call(onUpdate);
            if (t < 1)
                return;
            finished = true;
            Call(onStepComplete);
            Call(onComplete);
        }

        static void Call(TweenCallback callback)
        {
            try
            {
                callback?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InElastic:
                    if (t <= 0 || t >= 1)
                        return t;
                    t -= 1;
                    return -(float)(Math.Pow(2, 10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3));
                case Ease.OutBounce:
                    if (t < 1 / 2.75f)
                        return 7.5625f * t * t;
                    if (t < 2 / 2.75f)
                        return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                    if (t < 2.5f / 2.75f)
                        return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                    return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
                default:
                    return -t * (t - 2);
            }
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        // Called by the host once a frame; scaled time stands still at time scale 0.
        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
                if (t.independentUpdate || deltaTime > 0)
                    t.Update(t.independentUpdate ? unscaledDeltaTime : deltaTime);
            tweens.RemoveAll(t => t.finished);
        }

        internal static Tweener To(Object target, float duration, Func<Action<float>> setup)
        {
            Tweener t = new Tweener { target = target, duration = duration, setup = setup };
            tweens.Add(t);
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        // true: runs on unscaled time.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }
    }

    public static class TweenExtensions
    {
        class Completion : CustomYieldInstruction
        {
            internal Tween tween;
            public override bool keepWaiting => !tween.finished;
        }

        public static CustomYieldInstruction WaitForCompletion(this Tween t) => new Completion { tween = t };
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float k) => a + (b - a) * k;
        static float Lerp(float a, float b, float k) => a + (b - a) * k;

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.To(t, duration, () => { Vector3 s = t.position; return k => t.position = Lerp(s, endValue, k); });

        // An axis tween sets its own axis alone, so tweens on other axes run beside it.
        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        static Vector3 With(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
            return v;
        }

        static Tweener DOLocalMove(Transform t, int axis, float endValue, float duration) =>
            DOTween.To(t, duration, () => { float s = Get(t.localPosition, axis); return k => t.localPosition = With(t.localPosition, axis, Lerp(s, endValue, k)); });

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) => DOLocalMove(t, 0, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) => DOLocalMove(t, 1, endValue, duration);
        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration) => DOLocalMove(t, 2, endValue, duration);

        static Tweener DOScale(Transform t, int axis, float endValue, float duration) =>
            DOTween.To(t, duration, () => { float s = Get(t.localScale, axis); return k => t.localScale = With(t.localScale, axis, Lerp(s, endValue, k)); });

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            DOTween.To(t, duration, () => { Vector3 s = t.localScale; return k => t.localScale = Lerp(s, Vector3.one * endValue, k); });
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) => DOScale(t, 0, endValue, duration);
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) => DOScale(t, 1, endValue, duration);
        public static Tweener DOScaleZ(this Transform t, float endValue, float duration) => DOScale(t, 2, endValue, duration);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            DOTween.To(t, duration, () => { Quaternion s = t.rotation; return k => t.rotation = Quaternion.Slerp(s, Quaternion.Euler(endValue), k); });

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration) =>
            DOTween.To(t, duration, () => { Quaternion s = t.localRotation; return k => t.localRotation = Quaternion.Slerp(s, Quaternion.Euler(endValue), k); });

        public static Tweener DOFillAmount(this Image image, float endValue, float duration) =>
            DOTween.To(image, duration, () => { float s = image.fillAmount; return k => image.fillAmount = Lerp(s, endValue, k); });

        public static Tweener DOFade(this Image image, float endValue, float duration) =>
            DOTween.To(image, duration, () => { float s = image.color.a; return k => image.color.a = Lerp(s, endValue, k); });

        public static Tweener DOFade(this Material material, float endValue, float duration) =>
            DOTween.To(material, duration, () => { float s = material.color.a; return k => material.color.a = Lerp(s, endValue, k); });
    }
}
