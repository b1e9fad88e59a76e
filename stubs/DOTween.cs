// Small working replacement for DOTween: tweens that a hidden object advances each frame.
using System;
using UnityEngine;

namespace DG.Tweening;

public enum Ease { OutElastic, InExpo }

public enum RotateMode { Fast }

public class Tween : MonoBehaviour
{
    Func<Vector3> get;
    Action<Vector3> set;
    Vector3 value;
    Vector3? start;
    float duration, delay, elapsed;
    bool relative;
    /// <summary>
    /// An ease that is never set stays OutElastic here, the enum's first value, whereas DOTween
    /// defaults to OutQuad.
    /// </summary>
    Ease ease;
    Action complete;

    internal static Tween Make(Func<Vector3> get, Action<Vector3> set, Vector3 value, float duration)
    {
        var tween = new GameObject("[DOTween]").AddComponent<Tween>();
        (tween.get, tween.set, tween.value, tween.duration) = (get, set, value, duration);
        return tween;
    }

    Tween With(Action change)
    {
        change();
        return this;
    }

    public Tween SetRelative() => With(() => relative = true);
    public Tween SetEase(Ease e) => With(() => ease = e);
    public Tween SetDelay(float seconds) => With(() => delay = seconds);
    public Tween OnComplete(Action action) => With(() => complete = action);

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        var from = start ??= get();
        var to = relative ? from + value : value;
        var t = MathF.Min((elapsed - delay) / duration, 1);
        var eased = ease == Ease.InExpo ? MathF.Pow(2, 10 * t - 10) : MathF.Pow(2, -10 * t) * MathF.Sin((t * 10 - 0.75f) * MathF.PI * 2 / 3) + 1;
        set(t < 1 ? Vector3.Lerp(from, to, eased) : to);
        if (t == 1)
        {
            Destroy(gameObject);
            complete?.Invoke();
        }
    }
}

public static class ShortcutExtensions
{
    public static Tween DOMoveY(this Transform target, float endValue, float duration) =>
        Tween.Make(() => new(0, target.position.Y, 0), v => target.position = target.position with { Y = v.Y }, new(0, endValue, 0), duration);

    public static Tween DOMoveZ(this Transform target, float endValue, float duration) =>
        Tween.Make(() => new(0, 0, target.position.Z), v => target.position = target.position with { Z = v.Z }, new(0, 0, endValue), duration);

    public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) =>
        Tween.Make(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
}
