/*
 * Maps a frame count t onto one easing curve, scaled by c and shifted by b. No method keeps state,
 * so any frame can be worked out in any order. The In form starts slow, the Out form mirrors it,
 * and the InOut form runs In over the first half of d and Out over the second, each half covering
 * about c / 2. Float division never throws, so d = 0 gives NaN or Infinity in most curves instead
 * of an exception. Only the bounce In and InOut forms call other methods, and both build on
 * EaseOutBounce.
 */
using System;
using UnityEngine;

/// <summary>
/// Easing equations for UXTween: t is the frame so far, b the begin value,
/// c the change (end - begin) and d the frames in all; each gives b at t = 0 and b + c at t = d.
/// </summary>
public class UXEase : MonoBehaviour
{
    /// <summary>
    /// Gives EaseInBack a dip of about 10% of c below b: the cubic t²((s+1)t - s) is lowest at t =
    /// 2s / (3(s+1)) ≈ 0.42, where it is ≈ -0.100.
    /// </summary>
    private const float BackOvershoot = 1.70158f;

    public float LinearEase(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }

    // Quadratic
    public float EaseInQuad(float t, float b, float c, float d)
    {
        // Scales t to 0..1 so the curve is c·t²; for example, t = 5, d = 10 and c = 100 give 25.
        t /= d;
        return c * t * t + b;
    }
    public float EaseOutQuad(float t, float b, float c, float d)
    {
        t /= d;
        return -c * t * (t - 2) + b;
    }
    public float EaseInOutQuad(float t, float b, float c, float d)
    {
        // t now runs 0..2, and the midpoint t = 1 gives b + c/2 from either branch.
        t /= d / 2;
        if (t < 1) return c / 2 * t * t + b;
        // Shifts the second half back to 0..1: three quarters of d (t = 1.5, then 0.5) gives
        // 0.875c.
        t--;
        return -c / 2 * (t * (t - 2) - 1) + b;
    }

    // Cubic
    public float EaseInCubic(float t, float b, float c, float d)
    {
        t /= d;
        return c * t * t * t + b;
    }
    public float EaseOutCubic(float t, float b, float c, float d)
    {
        t = t / d - 1;
        return c * (t * t * t + 1) + b;
    }
    public float EaseInOutCubic(float t, float b, float c, float d)
    {
        t /= d / 2;
        if (t < 1) return c / 2 * t * t * t + b;
        t -= 2;
        return c / 2 * (t * t * t + 2) + b;
    }

    // Quartic
    public float EaseInQuart(float t, float b, float c, float d)
    {
        t /= d;
        return c * t * t * t * t + b;
    }
    public float EaseOutQuart(float t, float b, float c, float d)
    {
        t = t / d - 1;
        return -c * (t * t * t * t - 1) + b;
    }
    public float EaseInOutQuart(float t, float b, float c, float d)
    {
        t /= d / 2;
        if (t < 1) return c / 2 * t * t * t * t + b;
        t -= 2;
        return -c / 2 * (t * t * t * t - 2) + b;
    }

    // Quintic
    public float EaseInQuint(float t, float b, float c, float d)
    {
        t /= d;
        return c * t * t * t * t * t + b;
    }
    public float EaseOutQuint(float t, float b, float c, float d)
    {
        t = t / d - 1;
        return c * (t * t * t * t * t + 1) + b;
    }
    public float EaseInOutQuint(float t, float b, float c, float d)
    {
        t /= d / 2;
        if (t < 1) return c / 2 * t * t * t * t * t + b;
        t -= 2;
        return c / 2 * (t * t * t * t * t + 2) + b;
    }

    // Sine
    public float EaseInSine(float t, float b, float c, float d)
    {
        return -c * (float)Math.Cos(t / d * (Math.PI / 2)) + c + b;
    }
    public float EaseOutSine(float t, float b, float c, float d)
    {
        return c * (float)Math.Sin(t / d * (Math.PI / 2)) + b;
    }
    public float EaseInOutSine(float t, float b, float c, float d)
    {
        return -c / 2 * ((float)Math.Cos(Math.PI * t / d) - 1) + b;
    }

    // Exponential
    public float EaseInExpo(float t, float b, float c, float d)
    {
        // The formula alone gives b + c·2⁻¹⁰ (about 0.001c) at t = 0, so that case returns b
        // exactly.
        return (t == 0) ? b : c * (float)Math.Pow(2, 10 * (t / d - 1)) + b;
    }
    public float EaseOutExpo(float t, float b, float c, float d)
    {
        // At t = d the formula alone stops at b + 0.999c (1 - 2⁻¹⁰), which is why the exact case
        // is needed.
        return (t == d) ? b + c : c * (-(float)Math.Pow(2, -10 * t / d) + 1) + b;
    }
    public float EaseInOutExpo(float t, float b, float c, float d)
    {
        if (t == 0) return b;
        if (t == d) return b + c;
        t /= d / 2;
        if (t < 1) return c / 2 * (float)Math.Pow(2, 10 * (t - 1)) + b;
        t--;
        return c / 2 * (-(float)Math.Pow(2, -10 * t) + 2) + b;
    }

    // Circular
    public float EaseInCirc(float t, float b, float c, float d)
    {
        t /= d;
        // For t outside 0..d the square root gets a negative number, and the result is NaN.
        return -c * ((float)Math.Sqrt(1 - t * t) - 1) + b;
    }
    public float EaseOutCirc(float t, float b, float c, float d)
    {
        t = t / d - 1;
        return c * (float)Math.Sqrt(1 - t * t) + b;
    }
    public float EaseInOutCirc(float t, float b, float c, float d)
    {
        t /= d / 2;
        if (t < 1) return -c / 2 * ((float)Math.Sqrt(1 - t * t) - 1) + b;
        t -= 2;
        return c / 2 * ((float)Math.Sqrt(1 - t * t) + 1) + b;
    }

    // Elastic: a sine wave of period p, damped exponentially
    public float EaseInElastic(float t, float b, float c, float d)
    {
        if (t == 0) return b;
        t /= d;
        if (t == 1) return b + c;
        // The wave repeats every 0.3·d frames: d = 10 gives one swing every 3 frames.
        float p = d * 0.3f;
        t -= 1;
        return -(c * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t * d - p / 4) * (2 * Math.PI) / p)) + b;
    }
    public float EaseOutElastic(float t, float b, float c, float d)
    {
        if (t == 0) return b;
        t /= d;
        if (t == 1) return b + c;
        float p = d * 0.3f;
        return c * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t * d - p / 4) * (2 * Math.PI) / p) + c + b;
    }
    public float EaseInOutElastic(float t, float b, float c, float d)
    {
        if (t == 0) return b;
        t /= d / 2;
        if (t == 2) return b + c;
        float p = d * (0.3f * 1.5f);
        t -= 1;
        float wave = (float)Math.Sin((t * d - p / 4) * (2 * Math.PI) / p);
        if (t < 0) return -0.5f * (c * (float)Math.Pow(2, 10 * t) * wave) + b;
        return c * (float)Math.Pow(2, -10 * t) * wave * 0.5f + c + b;
    }

    // Back: overshoots, then settles
    public float EaseInBack(float t, float b, float c, float d)
    {
        float s = BackOvershoot;
        t /= d;
        return c * t * t * ((s + 1) * t - s) + b;
    }
    public float EaseOutBack(float t, float b, float c, float d)
    {
        float s = BackOvershoot;
        t = t / d - 1;
        return c * (t * t * ((s + 1) * t + s) + 1) + b;
    }
    public float EaseInOutBack(float t, float b, float c, float d)
    {
        float s = BackOvershoot * 1.525f;
        t /= d / 2;
        if (t < 1) return c / 2 * (t * t * ((s + 1) * t - s)) + b;
        t -= 2;
        return c / 2 * (t * t * ((s + 1) * t + s) + 2) + b;
    }

    // Bounce
    public float EaseInBounce(float t, float b, float c, float d)
    {
        // Runs EaseOutBounce backwards and flips it: t = 0 gives c - c + b = b.
        return c - EaseOutBounce(d - t, 0, c, d) + b;
    }
    public float EaseOutBounce(float t, float b, float c, float d)
    {
        // The curve is four parabolic arcs that end at 1, 2, 2.5 and 2.75 of 2.75; 7.5625 is
        // 2.75², so the first arc reaches exactly c at t = 1/2.75.
        t /= d;
        if (t < 1 / 2.75f)
            return c * (7.5625f * t * t) + b;
        if (t < 2 / 2.75f)
        {
            t -= 1.5f / 2.75f;
            // Each later arc touches c at both ends and sinks to 0.75c, then 0.9375c, then
            // 0.984375c at its centre.
            return c * (7.5625f * t * t + 0.75f) + b;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return c * (7.5625f * t * t + 0.9375f) + b;
        }
        t -= 2.625f / 2.75f;
        return c * (7.5625f * t * t + 0.984375f) + b;
    }
    public float EaseInOutBounce(float t, float b, float c, float d)
    {
        // The first half runs EaseInBounce at double speed at half height. At t = d/2 the second
        // branch starts from EaseOutBounce(0) = 0, so both branches meet at b + c/2.
        if (t < d / 2) return EaseInBounce(t * 2, 0, c, d) * 0.5f + b;
        return EaseOutBounce(t * 2 - d, 0, c, d) * 0.5f + c * 0.5f + b;
    }
}
