/*
 * Drives the siren-lock app end to end: each test builds Program's scene, clicks objects by name,
 * and checks GlobalVar fields, clip frames, sounds, positions and saved prefs. xUnit makes a new
 * AppTests for every test, so the constructor wipes the prefs and starts the app. StartApp on its
 * own stands for a restart that keeps what was saved. Engine, PlayerPrefs and the GlobalVar
 * singleton are static and shared, which is why each start clears the scene and reads global
 * again.
 */
using UnityEngine;
using Xunit;

// The siren-lock app, through the example's scene and its clicks.
public class AppTests
{
    private GlobalVar global;

    public AppTests()
    {
        // PlayerPrefs is a static dictionary shared by every test, so it is cleared here but not
        // in StartApp, which lets a restart keep the saved code.
        PlayerPrefs.DeleteAll();
        StartApp();
    }

    // Makes the scene and runs its first frame, as a start of the app does; saved data stays.
    private void StartApp()
    {
        Program.MakeScene();
        // This first frame sends Start to every script, and the checks assume that has happened.
        Engine.RunFrame();
        // Must be read again after each MakeScene: Engine.Reset marks the old GlobalVar's object
        // destroyed, so Instance then makes a new one.
        global = Singleton<GlobalVar>.Instance;
    }

    /// <summary>
    /// Each name gets a press frame, a release frame and 60 more frames through Program.Click, so
    /// every click is followed by a second of frames.
    /// </summary>
    private static void Click(params string[] names)
    {
        foreach (string name in names)
            Program.Click(name);
    }

    private static int Frame(string name)
    {
        return GameObject.Find(name).GetComponent<MovieClip>().CurrentFrame();
    }

    private static bool Plays(string name)
    {
        return GameObject.Find(name).GetComponent<AudioSource>().isPlaying;
    }

    private static float X(string name)
    {
        return GameObject.Find(name).transform.localPosition.x;
    }

    private static float PassY()
    {
        return GameObject.Find("Pass").transform.localPosition.y;
    }

    [Fact]
    public void StartSetsTheScreenTo480By800FullScreen()
    {
        // Screen's values change only through SetResolution, so these hold only if the first frame
        // called it.
        Assert.Equal(480, Screen.width);
        Assert.Equal(800, Screen.height);
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void FreeSirenPlaysOnceStopsOnASecondPressAndEndsByItself()
    {
        Click("BtPolice");
        Assert.True(Plays("BtPolice"));
        Assert.Equal(1, Frame("BtPolice"));
        Assert.False(GameObject.Find("BtPolice").GetComponent<AudioSource>().loop);

        Click("BtPolice");
        Assert.False(Plays("BtPolice"));
        Assert.Equal(0, Frame("BtPolice"));

        Click("BtFire");
        // (2 + 60 + 120) frames / 60 = 3.03 seconds, past BtFire's 3-second clip, so a source that
        // does not loop has stopped.
        Engine.RunFrames(120);
        Assert.False(Plays("BtFire"));
        Assert.Equal(0, Frame("BtFire"));
    }

    [Fact]
    public void FullSirenLoopsAndASecondPressDoesNotStopIt()
    {
        Click("Lock", "1", "2", "3", "4", "OK", "BtAmbulance");
        Assert.True(global.isProVer);
        Assert.True(Plays("BtAmbulance"));
        Assert.Equal(2, Frame("BtAmbulance"));

        Click("BtAmbulance");
        // 600 frames are 10 seconds, far past the 3-second clip, so only a looping source still
        // plays.
        Engine.RunFrames(600);
        Assert.True(Plays("BtAmbulance"));
        Assert.Equal(2, Frame("BtAmbulance"));
    }

    [Fact]
    public void OpeningTheKeypadMovesTheButtonsTweensPassAndStepsTheFlag()
    {
        global.savePassLockNum = "12";
        global.inputNum = 2;
        Assert.Equal(0, global.btFlagEnable);
        // Press and Release without Program.Click's 60 frames, so the flag's first step, 1, can be
        // seen before the 15 frames that bring it to 2 with Pass at y = 0.
        Engine.Press(GameObject.Find("Lock"));
        Engine.Release(GameObject.Find("Lock"));

        Assert.Equal(1, global.btFlagEnable);
        Assert.Equal(-8f, X("Lock"));
        foreach (string siren in Program.Sirens)
            Assert.Equal(-12f, X(siren));
        Assert.Equal("", global.savePassLockNum);
        Assert.Equal(0, global.inputNum);
        Assert.Equal(0, Frame("Pass/Show Lock"));

        Engine.RunFrames(15);
        Assert.Equal(2, global.btFlagEnable);
        Assert.Equal(0f, PassY());

        Click("BtPolice", "Lock");
        Assert.False(Plays("BtPolice"));
        Assert.Equal(-8f, X("Lock"));
    }

    [Fact]
    public void DigitsAreTakenUpToFourAndResetClearsThem()
    {
        Click("Lock", "1", "2", "3");
        Assert.Equal(3, Frame("Pass/Show Lock"));
        Click("4", "5");
        Assert.Equal(4, global.inputNum);
        Assert.Equal("1234", global.savePassLockNum);
        Assert.Equal(4, Frame("Pass/Show Lock"));

        Click("Reset");
        Assert.Equal(0, global.inputNum);
        Assert.Equal("", global.savePassLockNum);
        Assert.Equal(0, Frame("Pass/Show Lock"));
    }

    [Fact]
    public void OkSetsTheFirstCodeTurnsTheFullVersionOnAndClosesTheKeypad()
    {
        Click("Lock", "1", "2", "3", "OK");
        Assert.Equal(2, global.btFlagEnable);
        // With only three digits, OK is expected to change nothing: the flag stays at 2 and no
        // code is saved.
        Assert.False(PlayerPrefs.HasKey(global.savePassLockKey));

        Click("4");
        Engine.Press(GameObject.Find("OK"));
        Engine.Release(GameObject.Find("OK"));
        // Flag 3 after the release frame, back to 0 after 10 more frames, when the keypad is
        // closed.
        Assert.Equal(3, global.btFlagEnable);
        Engine.RunFrames(10);

        Assert.Equal(0, global.btFlagEnable);
        Assert.Equal("1234", PlayerPrefs.GetString(global.savePassLockKey));
        Assert.True(global.isProVer);
        Assert.Equal(1, Frame("Lock"));
        Assert.Equal(0f, X("Lock"));
        foreach (string siren in Program.Sirens)
            Assert.Equal(0f, X(siren));
        Assert.Equal(-8.36f, PassY());
        Assert.Equal(0, Frame("Pass/Show Lock"));
    }

    [Fact]
    public void TheSavedCodeUnlocksAndStopsTheSirensAndAWrongOneOnlyCloses()
    {
        Click("Lock", "1", "2", "3", "4", "OK", "BtPolice", "BtFire");
        // Locks the app by hand, as the restart test shows StartApp does once a code is saved.
        global.isLock = true;

        // A wrong code is expected to close the keypad but leave the lock and the playing siren as
        // they were.
        Click("Lock", "4", "3", "2", "1", "OK");
        Assert.True(global.isLock);
        Assert.True(Plays("BtPolice"));
        Assert.Equal(0, global.btFlagEnable);
        Assert.Equal(-8.36f, PassY());

        Click("Lock", "1", "2", "3", "4", "OK");
        Assert.False(global.isLock);
        foreach (string siren in Program.Sirens)
        {
            Assert.False(Plays(siren));
            Assert.Equal(0, Frame(siren));
        }
    }

    [Fact]
    public void TheSavedCodeOutlivesARestartWhichLocksTheLock()
    {
        Click("Lock", "1", "2", "3", "4", "OK");
        // A restart keeps PlayerPrefs; with the code saved, the app is expected to start locked
        // and show Lock frame 1.
        StartApp();
        Assert.True(global.isLock);
        Assert.Equal(1, Frame("Lock"));

        Click("Lock", "5", "6", "7", "8", "OK");
        Assert.True(global.isLock);
        Assert.Equal("1234", PlayerPrefs.GetString(global.savePassLockKey));
        Click("Lock", "1", "2", "3", "4", "OK");
        Assert.False(global.isLock);
    }

    [Fact]
    public void BackClosesAnOpenKeypadWithoutCheckingTheCode()
    {
        Click("Back");
        Assert.Equal(0, global.btFlagEnable);

        Click("Lock", "1", "2", "3", "4", "Back");
        Assert.Equal(0, global.btFlagEnable);
        Assert.Equal(0f, X("Lock"));
        Assert.Equal(-8.36f, PassY());
        Assert.False(global.isProVer);
        Assert.False(PlayerPrefs.HasKey(global.savePassLockKey));
    }
}
