// Stand-in for the tweening plug-in's DO* shortcut extensions (ShortcutExtensions, the UI and text modules, DOTweenUtils46).
using DG.Tweening.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // --- building blocks ---
        static Tweener On<T>(Component target, DOGetter<T> getter, DOSetter<T> setter, T end, float duration,
            System.Func<T, T, float, T> lerp, System.Func<T, T, T> add)
        {
            return DOTween.Add(new ValueTweener<T>(getter, setter, end, duration, lerp, add)).SetTarget(target);
        }

        static Tweener Float(Component c, DOGetter<float> g, DOSetter<float> s, float end, float d) { return On(c, g, s, end, d, Mathf.LerpUnclamped, (a, b) => a + b); }
        static Tweener V2(Component c, DOGetter<Vector2> g, DOSetter<Vector2> s, Vector2 end, float d) { return On(c, g, s, end, d, Vector2.LerpUnclamped, (a, b) => a + b); }
        static Tweener V3(Component c, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float d) { return On(c, g, s, end, d, Vector3.LerpUnclamped, (a, b) => a + b); }
        static Tweener Col(Component c, DOGetter<Color> g, DOSetter<Color> s, Color end, float d) { return On(c, g, s, end, d, Color.LerpUnclamped, (a, b) => a + b); }
        static Tweener Alpha(Component c, DOGetter<Color> g, DOSetter<Color> s, float end, float d)
        {
            return Float(c, () => g().a, a => { var col = g(); col.a = a; s(col); }, end, d);
        }
        static Tweener RectValue(Component c, DOGetter<Rect> g, DOSetter<Rect> s, Rect end, float d)
        {
            return On(c, g, s, end, d,
                (a, b, t) => new Rect(Mathf.LerpUnclamped(a.x, b.x, t), Mathf.LerpUnclamped(a.y, b.y, t), Mathf.LerpUnclamped(a.width, b.width, t), Mathf.LerpUnclamped(a.height, b.height, t)),
                (a, b) => new Rect(a.x + b.x, a.y + b.y, a.width + b.width, a.height + b.height));
        }
        static Tweener Euler(Component c, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float d, RotateMode mode)
        {
            // WorldAxisAdd and LocalAxisAdd become a relative tween of Euler angles here, whereas
            // DOTween rotates around the world or local axes for them.
            if (mode != RotateMode.Fast) return V3(c, g, s, end, d).SetRelative(mode != RotateMode.FastBeyond360);
            return On(c, g, s, end, d, (a, b, t) => new Vector3(Mathf.LerpAngle(a.x, b.x, t), Mathf.LerpAngle(a.y, b.y, t), Mathf.LerpAngle(a.z, b.z, t)), (a, b) => a + b);
        }
        // A punch swings around the start value with a dying sine and ends on it.
        static Tweener Punch(Component c, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 punch, float d, int vibrato)
        {
            return On(c, g, s, punch, d, (a, p, t) => a + p * (Mathf.Sin(t * Mathf.PI * Mathf.Max(1, vibrato)) * (1f - t)), null).SetEase(Ease.Linear);
        }
        // A shake jumps to random offsets within a shrinking strength and ends on the start value.
        static Tweener Shake(Component c, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 strength, float d)
        {
            return On(c, g, s, strength, d, (a, k, t) => t >= 1f ? a : a + Vector3.Scale(k, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1f - t), null).SetEase(Ease.Linear);
        }
        // Text is typed in: the end text appears from the left, one character at a time.
        static Tweener Typed(Component c, DOGetter<string> g, DOSetter<string> s, string end, float d)
        {
            return On(c, g, s, end ?? "", d, (a, b, t) => b.Substring(0, Mathf.Clamp(Mathf.RoundToInt(b.Length * t), 0, b.Length)), (a, b) => a + b).SetEase(Ease.Linear);
        }

        // --- component controls: they act on the tweens whose target is the component ---
        // src relies on a completed fade running its OnComplete, so completing always calls it.
        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            var found = DOTween.Find(target);
            foreach (var t in found) t.Complete();
            return found.Count;
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        // --- Transform ---
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) { return V3(t, () => t.position, v => t.position = v, endValue, duration); }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) { return V3(t, () => t.localScale, v => t.localScale = v, endValue, duration); }
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return Euler(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, mode); }
        /// <summary>
        /// elasticity is ignored in these punches; DOTween uses it to set how far the value swings
        /// back past the start.
        /// </summary>
        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false) { return Punch(t, () => t.localPosition, v => t.localPosition = v, punch, duration, vibrato); }
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) { return Punch(t, () => t.localScale, v => t.localScale = v, punch, duration, vibrato); }
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) { return Punch(t, () => t.localEulerAngles, v => t.localEulerAngles = v, punch, duration, vibrato); }
        /// <summary>
        /// vibrato and randomness are ignored in these shakes, and every update jumps to a fresh
        /// random offset; DOTween uses them for the number of shakes and their spread.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false) { return Shake(t, () => t.localPosition, v => t.localPosition = v, strength, duration); }
        public static Tweener DOShakeScale(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f) { return Shake(t, () => t.localScale, v => t.localScale = v, strength, duration); }
        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f) { return Shake(t, () => t.localEulerAngles, v => t.localEulerAngles = v, strength, duration); }

        // --- RectTransform ---
        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration, bool snapping = false) { return V3(t, () => t.anchoredPosition3D, v => t.anchoredPosition3D = v, endValue, duration); }
        /// <summary>
        /// snapping, here and on every other shortcut that takes it, is ignored; DOTween rounds the
        /// tweened values to whole numbers when it is set.
        /// </summary>
        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) { return V2(t, () => t.sizeDelta, v => t.sizeDelta = v, endValue, duration); }
        public static Tweener DOPunchAnchorPos(this RectTransform t, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false) { return Punch(t, () => t.anchoredPosition3D, v => t.anchoredPosition3D = v, punch, duration, vibrato); }
        public static Tweener DOShakeAnchorPos(this RectTransform t, float duration, Vector2 strength, int vibrato = 10, float randomness = 90f, bool snapping = false) { return Shake(t, () => t.anchoredPosition3D, v => t.anchoredPosition3D = v, strength, duration); }

        // --- physics bodies ---
        public static Tweener DOMove(this Rigidbody t, Vector3 endValue, float duration, bool snapping = false) { return V3(t, () => t.position, v => t.position = v, endValue, duration); }
        /// <summary>
        /// A Rigidbody's position and rotation are set outright here, in DOMove above as well,
        /// whereas DOTween goes through MovePosition and MoveRotation.
        /// </summary>
        public static Tweener DORotate(this Rigidbody t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return Euler(t, () => t.rotation.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue, duration, mode); }
        // 2D bodies are moved through their transform.
        public static Tweener DOMove(this Rigidbody2D t, Vector2 endValue, float duration, bool snapping = false) { return V2(t, () => t.transform.position, v => t.transform.position = new Vector3(v.x, v.y, t.transform.position.z), endValue, duration); }
        public static Tweener DORotate(this Rigidbody2D t, float endValue, float duration) { return Float(t, () => t.transform.eulerAngles.z, v => t.transform.eulerAngles = new Vector3(0f, 0f, v), endValue, duration); }

        // --- UI, text, renderers, lights, cameras ---
        public static Tweener DOColor(this Graphic g, Color endValue, float duration) { return Col(g, () => g.color, v => g.color = v, endValue, duration); }
        public static Tweener DOFade(this Graphic g, float endValue, float duration) { return Alpha(g, () => g.color, v => g.color = v, endValue, duration); }
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) { return Float(g, () => g.alpha, v => g.alpha = v, endValue, duration); }
        /// <summary>
        /// richTextEnabled, scrambleMode and scrambleChars are ignored here; DOTween honours
        /// rich-text tags and scrambles the characters not yet shown.
        /// </summary>
        public static Tweener DOText(this Text t, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null) { return Typed(t, () => t.text, v => t.text = v, endValue, duration); }
        public static Tweener DOText(this TMP_Text t, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null) { return Typed(t, () => t.text, v => t.text = v, endValue, duration); }
        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) { return Col(r, () => r.color, v => r.color = v, endValue, duration); }
        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) { return Alpha(r, () => r.color, v => r.color = v, endValue, duration); }
        public static Tweener DOColor(this Light l, Color endValue, float duration) { return Col(l, () => l.color, v => l.color = v, endValue, duration); }
        public static Tweener DOIntensity(this Light l, float endValue, float duration) { return Float(l, () => l.intensity, v => l.intensity = v, endValue, duration); }
        public static Tweener DOAspect(this Camera c, float endValue, float duration) { return Float(c, () => c.aspect, v => c.aspect = v, endValue, duration); }
        public static Tweener DOColor(this Camera c, Color endValue, float duration) { return Col(c, () => c.backgroundColor, v => c.backgroundColor = v, endValue, duration); }
        public static Tweener DOFieldOfView(this Camera c, float endValue, float duration) { return Float(c, () => c.fieldOfView, v => c.fieldOfView = v, endValue, duration); }
        public static Tweener DOOrthoSize(this Camera c, float endValue, float duration) { return Float(c, () => c.orthographicSize, v => c.orthographicSize = v, endValue, duration); }
        public static Tweener DOPixelRect(this Camera c, Rect endValue, float duration) { return RectValue(c, () => c.pixelRect, v => c.pixelRect = v, endValue, duration); }
        public static Tweener DORect(this Camera c, Rect endValue, float duration) { return RectValue(c, () => c.rect, v => c.rect = v, endValue, duration); }

        // A material is no component: its tweens are targeted at the material itself.
        public static Tweener DOColor(this Material m, Color endValue, float duration)
        {
            return DOTween.To(() => m.color, v => m.color = v, endValue, duration).SetTarget(m);
        }

        public static Tweener DOFade(this Material m, float endValue, float duration)
        {
            return DOTween.To(() => m.color.a, a => { var c = m.color; c.a = a; m.color = c; }, endValue, duration).SetTarget(m);
        }
    }

    public static class DOTweenUtils46
    {
        /// <summary>The anchored position that puts <paramref name="to"/> where <paramref name="from"/> is.</summary>
        public static Vector2 SwitchToRectTransform(RectTransform from, RectTransform to)
        {
            Vector3 local = to.parent != null ? to.parent.InverseTransformPoint(from.position) : from.position;
            // Matches pivot to pivot; DOTween's version also corrects for where each rect's centre
            // lies relative to its pivot.
            return to.anchoredPosition + (Vector2)(local - to.localPosition);
        }
    }
}
