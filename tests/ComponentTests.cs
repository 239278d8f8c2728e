/*
 * Checks each reusable game component by building GameObjects as a scene would, adding the
 * component and stepping the static Engine with RunFrame and RunFrames. Assertions read sprite
 * names, transform values, clip frames and console text. Program.AddClip supplies MovieClips, and
 * Program.MakeScene supplies the app's buttons. Scene loads and URL openings are checked through
 * what they print, which Output captures by swapping Console.Out. Engine, Console.Out and
 * Singleton<GlobalVar> are shared statics, so the tests depend on each other's state unless each
 * starts from Engine.Reset and runs alone.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The reusable components, each on objects made as a scene would make them and run by frames.
public class ComponentTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Engine.Reset runs before every test in this
    /// class.
    /// </summary>
    public ComponentTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// Overload for actions that only need the finished output.
    /// </summary>
    internal static string Output(Action action)
    {
        return Output(output => action());
    }

    // What the action writes on the console; it can read the output so far.
    internal static string Output(Action<StringWriter> action)
    {
        // The previous writer is put back in the finally block, so a failing assertion inside the
        // action cannot leave later tests writing into a dead StringWriter.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // The action gets the same writer, so it can poll output.ToString() while it runs, as
            // HttpConnectionTests.RunUntil does.
            action(output);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// A delay of 2 is what the MovieClip tests count with: each bitmap is expected to stay for two
    /// frames.
    /// </summary>
    private static MovieClip Clip(string name, int frames, int delay = 2)
    {
        return Program.AddClip(new GameObject(name), frames, delay);
    }

    // The nine digit objects that PlayScore finds, prefix 0 to 8, each a MovieClip of ten frames.
    private static MovieClip[] Digits(string prefix)
    {
        // Index i holds the digit named prefix + i, so index 0 is the ones place in the PlayScore
        // tests.
        MovieClip[] digits = new MovieClip[9];
        for (int i = 0; i < 9; i++)
            digits[i] = Clip(prefix + i, 10);
        return digits;
    }

    private static Sprite Shown(MovieClip clip)
    {
        return clip.GetComponent<SpriteRenderer>().sprite;
    }

    [Fact]
    public void ButtonShowsItsImagesGrowsWhilePressedAndActsOnItsState()
    {
        GameObject obj = new GameObject("Play");
        obj.AddComponent<SpriteRenderer>();
        Button button = obj.AddComponent<Button>();
        button.mouseActive = true;
        button.pressImg = new Sprite("pressed");
        button.releasedImg = new Sprite("released");
        button.toScene = "Game";
        Engine.RunFrame();

        // active and state keep their defaults here, and the test expects the press itself to load
        // toScene.
        Assert.Contains("LoadLevel: Game", Output(() => Engine.Press(obj)));
        Assert.Equal("pressed", obj.GetComponent<SpriteRenderer>().sprite.name);
        // While pressed the scale is 1.1, and after release it is 1 again.
        Assert.Equal(1.1f, obj.transform.localScale.x);
        Engine.Release(obj);
        Assert.Equal("released", obj.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1f, obj.transform.localScale.y);

        button.active = Button.ActiveEvent.OPEN_URL;
        button.opURL = "http://shop.example/";
        button.appURL = "siren";
        button.state = Button.StateEvent.UP;
        // With state UP the press alone must not open anything; the release opens opURL followed
        // by appURL.
        Assert.DoesNotContain("OpenURL", Output(() => Engine.Press(obj)));
        Assert.Contains("OpenURL: http://shop.example/siren", Output(() => Engine.Release(obj)));
        button.state = Button.StateEvent.OUT;
        Assert.Contains("OpenURL: http://shop.example/siren", Output(() => Engine.Exit(obj)));
    }

    [Fact]
    public void EveryAppButtonActsOnItsStateAndPlaysByTheVersionsSoundRules()
    {
        Program.MakeScene();
        Engine.RunFrame();
        string[] names = { "BtPolice", "Lock", "7", "OK", "Back", "Reset" };
        foreach (string name in names)
        {
            GameObject obj = GameObject.Find(name);
            // The six names carry six different button types, so the first component found stands
            // for the button.
            MonoBehaviour button = obj.GetComponent<ButtonSound>() ?? obj.GetComponent<ButtonPass>() ?? obj.GetComponent<ButtonNum>()
                ?? obj.GetComponent<ButtonOK>() ?? obj.GetComponent<ButtonBack>() ?? (MonoBehaviour)obj.GetComponent<ButtonReset>();
            // The button types share no base type in view, so active and state are set through
            // reflection by parsing each enum name against the field's own type.
            Action<string, string> set = (active, state) =>
            {
                foreach (string field in new[] { "active", "state" })
                {
                    System.Reflection.FieldInfo info = button.GetType().GetField(field);
                    info.SetValue(button, Enum.Parse(info.FieldType, field == "active" ? active : state));
                }
            };
            button.GetType().GetField("toScene").SetValue(button, "Menu");
            button.GetType().GetField("opURL").SetValue(button, "http://shop.example/");

            set("GOTO_SCENE", "DOWN");
            Assert.Contains("LoadLevel: Menu", Output(() => Engine.Press(obj)));
            set("OPEN_URL", "UP");
            Assert.Contains("OpenURL: http://shop.example/", Output(() => Engine.Release(obj)));
            set("GOTO_SCENE", "OUT");
            Assert.Contains("LoadLevel: Menu", Output(() => Engine.Exit(obj)));

            // Every button gets exactly three bitmaps and delays, so frames 1 and 2 exist
            // whichever clip it had.
            MovieClip clip = obj.GetComponent<MovieClip>() ?? Program.AddClip(obj, 3);
            Array.Resize(ref clip.bitmap, 3);
            Array.Resize(ref clip.delay, 3);
            AudioSource sound = obj.GetComponent<AudioSource>() ?? obj.AddComponent<AudioSource>();
            sound.clipLength = 3f;
            set("PLAY_SOUND", "DOWN");
            // Without the pro version, the first PLAY_SOUND press plays once without looping and
            // shows frame 1, and a second press stops the sound.
            Singleton<GlobalVar>.Instance.isProVer = false;
            Engine.Press(obj);
            Assert.True(sound.isPlaying && !sound.loop, name);
            Assert.Equal(1, clip.CurrentFrame());
            Engine.Press(obj);
            Assert.False(sound.isPlaying, name);

            // With the pro version, two more presses leave the sound playing and looping, and the
            // clip on frame 2.
            Singleton<GlobalVar>.Instance.isProVer = true;
            Engine.Press(obj);
            Engine.Press(obj);
            Assert.True(sound.isPlaying && sound.loop, name);
            Assert.Equal(2, clip.CurrentFrame());
            // Stops this button's sound before the loop moves on to the next name.
            sound.Stop();
        }
    }

    [Fact]
    public void MovieClipPlaysEachFrameForItsDelayAndEndsOrLoopsBack()
    {
        MovieClip clip = Clip("Star", 3);
        Engine.RunFrame();
        // Three bitmaps give a last index of 2.
        Assert.Equal(2, clip.LastFrame());

        // At delay 2, three frames after Play the clip shows bitmap 1; after six it rests on
        // bitmap 2, completed and on its last frame.
        clip.Play();
        Engine.RunFrames(3);
        Assert.Equal("Star 1", Shown(clip).name);
        Engine.RunFrames(3);
        Assert.True(clip.completed);
        Assert.True(clip.isLastFrame);
        Assert.Equal("Star 2", Shown(clip).name);

        // Looping, the clip never reports completed and is expected on frame 1 after six frames
        // and frame 2 two frames later.
        clip.Play(0, true, 1);
        Engine.RunFrames(6);
        Assert.False(clip.completed);
        Assert.Equal(1, clip.CurrentFrame());
        Engine.RunFrames(2);
        Assert.Equal(2, clip.CurrentFrame());

        // Stop(1) leaves bitmap 1 shown and the clip completed.
        clip.Stop(1);
        Engine.RunFrames(3);
        Assert.Equal("Star 1", Shown(clip).name);
        Assert.True(clip.GetCompleted());
    }

    [Fact]
    public void MovieClipReversesAndPingPongsBackToTheFirstFrame()
    {
        MovieClip clip = Clip("Wing", 3);
        Engine.RunFrame();
        // Reverse(2) starts on the last bitmap; five frames later bitmap 0 shows, and the sixth
        // frame marks it completed.
        clip.Reverse(2);
        Engine.RunFrames(5);
        Assert.Equal("Wing 0", Shown(clip).name);
        Engine.RunFrame();
        Assert.True(clip.completed);

        // PingPong reaches bitmap 2 after six frames without completing, and completes only once
        // it is back on bitmap 0.
        clip.PingPong();
        Engine.RunFrames(6);
        Assert.Equal("Wing 2", Shown(clip).name);
        Assert.False(clip.completed);
        Engine.RunFrames(6);
        Assert.Equal("Wing 0", Shown(clip).name);
        Assert.True(clip.completed);

        // With the loop flag set, twenty frames never complete it.
        clip.PingPong(0, true);
        Engine.RunFrames(20);
        Assert.False(clip.completed);
    }

    [Fact]
    public void MovieClipAutoPlaysStartsAtARandomFrameAndDestroysItself()
    {
        MovieClip looping = Clip("Coin", 3, 1);
        looping.autoPlay = MovieClip.AutoMode.Play;
        looping.autoLoop = true;
        MovieClip pong = Clip("Flag", 3, 1);
        pong.autoPlay = MovieClip.AutoMode.PingPong;
        MovieClip random = Clip("Gem", 4);
        random.randomInitFrame = true;
        MovieClip spark = Clip("Spark", 2, 1);
        spark.selfDestroy = true;
        spark.Play();
        MovieClip back = Clip("Back", 3, 1);
        back.autoPlay = MovieClip.AutoMode.Reverse;
        MovieClip round = Clip("Round", 3, 1);
        round.autoPlay = MovieClip.AutoMode.Reverse;
        round.autoLoop = true;

        // The reversed clips show 2, 1 and 0 on the first three frames, so autoplay starts them on
        // their last bitmap.
        foreach (string shown in new[] { "2", "1", "0" })
        {
            Engine.RunFrame();
            Assert.Equal("Back " + shown, Shown(back).name);
            Assert.Equal("Round " + shown, Shown(round).name);
        }
        Assert.True(back.GetCompleted());
        // The looping reverse clip wraps to bitmap 2 and stays uncompleted, while the one-shot
        // clip stays completed.
        Engine.RunFrame();
        Assert.Equal("Round 2", Shown(round).name);
        Assert.False(round.GetCompleted());
        Assert.Equal(1, looping.CurrentFrame());
        Assert.True(pong.activate);
        // randomInitFrame may start anywhere in 0 to 3 for four bitmaps, so only the range is
        // checked.
        Assert.InRange(random.CurrentFrame(), 0, 3);
        Assert.Null(GameObject.Find("Spark"));
        // A destroyed Unity object compares as false, which tells apart a destroyed object from
        // one only removed from Find.
        Assert.False(spark.gameObject);
    }

    [Fact]
    public void FadeChangesTheAlphaByItsRatioUntilItsBounds()
    {
        GameObject obj = new GameObject("Title");
        SpriteRenderer sprite = obj.AddComponent<SpriteRenderer>();
        Fade fade = obj.AddComponent<Fade>();
        fade.fadeEvent = Fade.FadeEventListener.FadeIn;
        // Each frame adds 0.25 to alpha: 0.25 after one frame, and 1 after four more, where the
        // fade stops and completes.
        fade.ratioAlpha = 0.25f;
        fade.activate = true;
        Engine.RunFrame();
        Assert.Equal(0.25f, sprite.color.a);
        Engine.RunFrames(4);
        Assert.Equal(1f, sprite.color.a);
        Assert.True(fade.GetCompleted());

        // Fading out from 1 by 0.25 reaches minAlpha 0.5 after two frames; the third frame must
        // not go below it.
        fade.fadeEvent = Fade.FadeEventListener.FadeOut;
        fade.minAlpha = 0.5f;
        fade.Init();
        Engine.RunFrames(3);
        Assert.Equal(0.5f, sprite.color.a);
        Assert.True(fade.GetCompleted());

        // Wait changes nothing visible, and is expected to complete only after more than two
        // frames and at most five.
        fade.fadeEvent = Fade.FadeEventListener.Wait;
        fade.Init();
        Engine.RunFrames(2);
        Assert.False(fade.GetCompleted());
        Engine.RunFrames(3);
        Assert.True(fade.GetCompleted());

        fade.fadeEvent = Fade.FadeEventListener.PingPong;
        fade.Init();
        Engine.RunFrames(6);
        Assert.Equal(0.75f, sprite.color.a);
        Assert.False(fade.GetCompleted());

        // AnimateEnd sets the given alpha at once and turns the fade off.
        fade.AnimateEnd(0.3f);
        Assert.Equal(0.3f, sprite.color.a);
        Assert.False(fade.activate);
    }

    [Fact]
    public void FlipScalesOneAxisFromMinOrMax()
    {
        GameObject obj = new GameObject("Card");
        Flip flip = obj.AddComponent<Flip>();
        flip.flipEvent = Flip.FlipEventListener.Horizontal;
        flip.ratioScale = 0.5f;
        flip.activate = true;
        // From the minimum, one frame gives 0.51 on x, so the start is 0.01 before 0.5 is added;
        // the next step is held at 1.
        Engine.RunFrame();
        Assert.Equal(0.51f, obj.transform.localScale.x);
        Engine.RunFrame();
        Assert.Equal(1f, obj.transform.localScale.x);
        Assert.True(flip.GetCompleted());

        // From the maximum, y drops by 0.5 per frame and ends at 0.01 after three frames, while x
        // stays 1.
        flip.flipEvent = Flip.FlipEventListener.Vertical;
        flip.fromEvent = Flip.FromEventListener.Max;
        flip.SetCompleted(false);
        flip.Init();
        Engine.RunFrames(3);
        Assert.Equal(0.01f, obj.transform.localScale.y);
        Assert.Equal(1f, obj.transform.localScale.x);
        Assert.True(flip.GetCompleted());
    }

    [Fact]
    public void FlyFloatsWithinItsRangesLoopingOrOnce()
    {
        GameObject obj = new GameObject("Bird");
        obj.transform.localPosition = new Vector3(1, 0, 0);
        Fly fly = obj.AddComponent<Fly>();
        fly.vFloat = true;
        fly.vSpeed = 0.5f;
        fly.vRange = 1f;
        fly.vLoop = true;
        fly.hFloat = true;
        fly.hSpeed = 1f;
        fly.activate = true;
        // After three frames y is at the range of 1 and x at 3; the fourth frame turns y back by
        // the 0.5 step while x stays at 3.
        Engine.RunFrames(3);
        Assert.Equal(1f, obj.transform.localPosition.y);
        Assert.Equal(3f, obj.transform.localPosition.x);
        Engine.RunFrame();
        Assert.Equal(0.5f, obj.transform.localPosition.y);
        Assert.Equal(3f, obj.transform.localPosition.x);

        fly.Reset(0, 5);
        Engine.RunFrame();
        Assert.Equal(4.5f, obj.transform.localPosition.y);
    }

    [Fact]
    public void MoveGoesFromStartToEndInEachDirectionSpeedingUpByItsAccel()
    {
        // Eight ends cover both axes, both signs and diagonals; each is reset on a fresh engine.
        float[][] ends = { new[] { 4f, 0f }, new[] { -4f, 0f }, new[] { 0f, 4f }, new[] { 0f, -4f },
            new[] { 4f, 2f }, new[] { 2f, -4f }, new[] { -4f, -4f }, new[] { -2f, 4f } };
        foreach (float[] end in ends)
        {
            Engine.Reset();
            GameObject obj = new GameObject("Ship");
            Move move = obj.AddComponent<Move>();
            move.endX = end[0];
            move.endY = end[1];
            move.speed = 1;
            move.activate = true;
            Engine.RunFrames(2);
            // Two of the frames cover half of each axis: an end of (2, -4) is expected at (1, -2),
            // and every end after five frames with activate off.
            Assert.Equal(2 * end[0] / 4, obj.transform.localPosition.x);
            Assert.Equal(2 * end[1] / 4, obj.transform.localPosition.y);
            Engine.RunFrames(3);
            Assert.Equal(end[0], obj.transform.localPosition.x);
            Assert.Equal(end[1], obj.transform.localPosition.y);
            Assert.True(move.GetCompleted());
            Assert.False(move.activate);
        }

        Engine.Reset();
        Move rocket = new GameObject("Rocket").AddComponent<Move>();
        rocket.endX = 10;
        rocket.speed = 1;
        // With accel 0.5 the three frames together cover 6 rather than the 3 that speed 1 alone
        // would give.
        rocket.accel = 0.5f;
        rocket.activate = true;
        Engine.RunFrames(3);
        Assert.Equal(6f, rocket.transform.localPosition.x);
    }

    [Fact]
    public void MoveLoopsBackToItsStartAfterFirstStartingWhereItStands()
    {
        GameObject obj = new GameObject("Cloud");
        obj.transform.localPosition = new Vector3(10, 0, 0);
        Move move = obj.AddComponent<Move>();
        // firstCurrent starts the first run at x 10, so one frame gives 11; after reaching 12 the
        // move loops to its start and is at 1 three frames later, still active.
        move.firstCurrent = true;
        move.endX = 12;
        move.speed = 1;
        move.loop = true;
        move.activate = true;
        Engine.RunFrame();
        Assert.Equal(11f, obj.transform.localPosition.x);
        Engine.RunFrames(3);
        Assert.Equal(1f, obj.transform.localPosition.x);
        Assert.True(move.activate);
    }

    [Fact]
    public void DestroyerRemovesItsObjectPastAnXPastAYOrAfterItsLifetime()
    {
        // Rock measures its x against this object through NameObj.
        new GameObject("Camera").transform.localPosition = new Vector3(100, 0, 0);
        Destroyer byX = new GameObject("Rock").AddComponent<Destroyer>();
        byX.byX = true;
        byX.NameObj = "Camera";
        byX.activate = true;
        Destroyer byY = new GameObject("Bubble").AddComponent<Destroyer>();
        byY.byY = true;
        byY.moreY = 5;
        byY.activate = true;
        Destroyer byT = new GameObject("Spark").AddComponent<Destroyer>();
        byT.byT = true;
        byT.byX = true;
        byT.lifeTime = 3;
        byT.activate = true;

        // Rock at 800 and Bubble at y 5 sit exactly at their limits and must survive, as must
        // Spark before its lifetime of 3 frames.
        byX.transform.localPosition = new Vector3(800, 0, 0);
        byY.transform.localPosition = new Vector3(900, 5, 0);
        Engine.RunFrames(2);
        Assert.NotNull(GameObject.Find("Rock"));
        Assert.NotNull(GameObject.Find("Bubble"));
        Assert.NotNull(GameObject.Find("Spark"));

        // One step past each limit, and the third frame for Spark, removes all three and marks
        // them completed.
        byX.transform.localPosition = new Vector3(801, 0, 0);
        byY.transform.localPosition = new Vector3(0, 6, 0);
        Engine.RunFrame();
        Assert.Null(GameObject.Find("Rock"));
        Assert.Null(GameObject.Find("Bubble"));
        Assert.Null(GameObject.Find("Spark"));
        Assert.True(byX.completed && byY.completed && byT.completed);
    }

    [Fact]
    public void PlayScoreShowsTheScoreOnItsDigitsCappedAndAligned()
    {
        MovieClip[] digits = Digits("Score");
        PlayScore score = new GameObject("Score").AddComponent<PlayScore>();
        score.prefixName = "Score";
        score.align = PlayScore.ContentAlignment.FROM_LEFT;
        Engine.RunFrame();

        // 305 puts 5, 0 and 3 on digits 0, 1 and 2; the digit above the highest is hidden, and
        // left alignment moves the object to x 1.
        score.SetScore(305);
        Assert.Equal(new[] { 5, 0, 3 }, new[] { digits[0].CurrentFrame(), digits[1].CurrentFrame(), digits[2].CurrentFrame() });
        Assert.True(digits[2].gameObject.activeSelf);
        Assert.False(digits[3].gameObject.activeSelf);
        Assert.Equal(1f, score.transform.localPosition.x);

        // Adding 100 to 999999990 is capped at 999999999, all nine digits show 9, and centring
        // puts the object at x 2.
        score.align = PlayScore.ContentAlignment.CENTER;
        score.SetScore(999999990);
        score.updateScore(100);
        Assert.Equal(999999999, score.GetScore());
        Assert.All(digits, digit => Assert.Equal(9, digit.CurrentFrame()));
        Assert.Equal(2f, score.transform.localPosition.x);

        // A one-digit score hides every other digit.
        score.SetScore(7);
        Assert.Equal(7, digits[0].CurrentFrame());
        for (int i = 1; i < 9; i++)
            Assert.False(digits[i].gameObject.activeSelf);
    }

    [Fact]
    public void PlayScoreCountsUpOneEveryMaxScoreRunFrames()
    {
        MovieClip[] digits = Digits("Points");
        PlayScore score = new GameObject("Points").AddComponent<PlayScore>();
        score.prefixName = "Points";
        // With dispMode 1 the shown score counts up instead of jumping: 1 after two frames and 3
        // after twelve, while right alignment leaves x at 0.
        score.dispMode = 1;
        score.align = PlayScore.ContentAlignment.FROM_RIGHT;
        Engine.RunFrame();

        score.updateScore(3);
        Engine.RunFrames(2);
        Assert.Equal(1, digits[0].CurrentFrame());
        Engine.RunFrames(10);
        Assert.Equal(3, digits[0].CurrentFrame());
        Assert.Equal(3, score.GetScore());
        Assert.Equal(0f, score.transform.localPosition.x);
    }

    [Fact]
    public void MemoryCardSavesAndLoadsUntilEverythingIsRemoved()
    {
        MemoryCard card = new GameObject("Card").AddComponent<MemoryCard>();
        card.SaveStringData("name", "siren");
        card.SaveFloatData("volume", 0.5f);
        card.SaveIntData("plays", 7);
        Assert.Equal("siren", card.LoadStringData("name"));
        Assert.Equal(0.5f, card.LoadFloatData("volume"));
        Assert.Equal(7, card.LoadIntData("plays"));
        // A key never saved loads as an empty string.
        Assert.Equal("", card.LoadStringData("missing"));

        // After RemoveAllSaved every key reads as a default: empty string, 0f and 0.
        card.RemoveAllSaved();
        Assert.Equal("", card.LoadStringData("name"));
        Assert.Equal(0f, card.LoadFloatData("volume"));
        Assert.Equal(0, card.LoadIntData("plays"));
    }
}
