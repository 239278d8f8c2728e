/*
 * Drives UXTween on positions, rotation, scale and colours frame by frame, and checks every UXEase
 * equation at its two ends. Test parallelization is turned off for the whole assembly because
 * these tests and the others share the static Engine, Console.Out and HttpClient.DefaultProxy.
 * Each test calls Tween after a first frame and then counts frames to completion.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TweenTests
{
    public TweenTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void PassLayerTweensOnYInFramesOrSecondsAndReportsCompletion()
    {
        GameObject pass = new GameObject("Pass");
        pass.transform.localPosition = new Vector3(0, -8.36f, 0);
        UXTween tween = pass.AddComponent<UXTween>();
        Engine.RunFrame();

        // With the last argument false the duration is 15 frames: not completed after 14,
        // completed on the 15th at the end value 0.
        tween.Tween(pass, UXTween.Prop.PositionY, UXTween.EaseEvent.EaseInBounce, -8.36f, 0.0f, 15.0f, false);
        Engine.RunFrames(14);
        Assert.False(tween.GetCompleted());
        Engine.RunFrame();

        Assert.True(tween.GetCompleted());
        Assert.Equal(0f, pass.transform.localPosition.y);

        // With true, 0.5 is read as seconds and lasts 30 frames; a linear tween is at 3 after 15
        // frames, halfway to 6.
        tween.Tween(pass, UXTween.Prop.PositionY, UXTween.EaseEvent.LinearEase, 0f, 6f, 0.5f, true);
        Engine.RunFrames(15);
        Assert.False(tween.GetCompleted());
        Assert.Equal(3f, pass.transform.localPosition.y, 3);
        Engine.RunFrames(15);
        Assert.True(tween.GetCompleted());
        Assert.Equal(6f, pass.transform.localPosition.y, 3);
    }

    [Fact]
    public void ColourTweenChangesTheSpriteAlpha()
    {
        GameObject obj = new GameObject("Card");
        SpriteRenderer sprite = obj.AddComponent<SpriteRenderer>();
        UXTween tween = obj.AddComponent<UXTween>();
        Engine.RunFrame();

        // Linear alpha from 1 to 0 over four frames gives 0.5 after two; red is left at 1.
        tween.Tween(obj, UXTween.Prop.ColorA, UXTween.EaseEvent.LinearEase, 1f, 0f, 4f);
        Engine.RunFrames(2);
        Assert.Equal(0.5f, sprite.color.a, 3);
        Engine.RunFrames(2);

        Assert.Equal(0f, sprite.color.a, 3);
        Assert.Equal(1f, sprite.color.r);
        Assert.True(tween.GetCompleted());
    }

    [Fact]
    public void RotationScaleAndMeshColourTweensEndAtTheirEndValues()
    {
        GameObject obj = new GameObject("Cube");
        obj.AddComponent<MeshRenderer>();
        UXTween tween = obj.AddComponent<UXTween>();
        Engine.RunFrame();

        tween.Tween(obj, UXTween.Prop.RotationZ, UXTween.EaseEvent.EaseOutQuad, 0f, 90f, 3f);
        Engine.RunFrames(3);
        Assert.Equal(90f, obj.transform.eulerAngles.z, 3);
        Assert.Equal(0f, obj.transform.eulerAngles.x);

        tween.Tween(obj, UXTween.Prop.ScaleX, UXTween.EaseEvent.EaseInOutCubic, 1f, 2f, 4f);
        Engine.RunFrames(4);
        Assert.Equal(2f, obj.transform.localScale.x, 3);

        // On a MeshRenderer the colour tween works on the material's colour, changing green only.
        tween.Tween(obj, UXTween.Prop.ColorG, UXTween.EaseEvent.LinearEase, 1f, 0f, 2f);
        Engine.RunFrames(2);
        Assert.Equal(0f, obj.GetComponent<MeshRenderer>().material.color.g, 3);
        Assert.Equal(1f, obj.GetComponent<MeshRenderer>().material.color.r);
    }

    [Fact]
    public void EveryEaseStartsAtBeginAndEndsAtBeginPlusChange()
    {
        UXEase ease = new GameObject("Ease").AddComponent<UXEase>();
        foreach (UXTween.EaseEvent name in Enum.GetValues(typeof(UXTween.EaseEvent)))
        {
            if (name == UXTween.EaseEvent.None)
                continue;
            // Each enum name is bound to the UXEase method of the same name taking (t, b, c, d).
            // With b = -8.36 and c = 8.36, t = 0 must give -8.36 and t = d must give 0, within
            // 1e-4.
            Func<float, float, float, float, float> equation = (Func<float, float, float, float, float>)
                Delegate.CreateDelegate(typeof(Func<float, float, float, float, float>), ease, name.ToString());
            Assert.True(Math.Abs(equation(0, -8.36f, 8.36f, 15) + 8.36f) < 1e-4f, name + " at t = 0");
            Assert.True(Math.Abs(equation(15, -8.36f, 8.36f, 15)) < 1e-4f, name + " at t = d");
        }
    }
}
