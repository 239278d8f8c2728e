// The host's part for the siren-lock app's scene, as Unity would load and drive it: it makes the
// scene's objects, runs frames through the stand-in engine and clicks the objects named in the
// arguments, printing after each click one line of what the screen would show.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static readonly string[] Sirens = { "BtPolice", "BtFire", "BtAmbulance" };

    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "--update")
        {
            // HttpConnection on an object of its own, run for three seconds.
            new GameObject("Update").AddComponent<HttpConnection>();
            for (int i = 0; i < 30; i++)
            {
                Engine.RunFrame();
                System.Threading.Thread.Sleep(100);
            }
            return;
        }
        MakeScene();
        Engine.RunFrame();
        Console.WriteLine("screen " + Screen.width + " x " + Screen.height + (Screen.fullScreen ? ", full screen" : ""));
        foreach (string name in args)
            Click(name);
    }

    // The scene's objects, with the components and field values that the scripts read.
    public static void MakeScene()
    {
        Engine.Reset();
        new GameObject("Main").AddComponent<main>();

        GameObject lockObj = new GameObject("Lock");
        AddClip(lockObj, 2);
        lockObj.AddComponent<MemoryCard>();
        ButtonPass pass = lockObj.AddComponent<ButtonPass>();
        pass.active = ButtonPass.ActiveEvent.CALL_LAYER;
        pass.mouseActive = true;

        for (int i = 0; i < Sirens.Length; i++)
        {
            GameObject siren = new GameObject(Sirens[i]);
            siren.transform.localPosition = new Vector3(0, 2 - 2 * i, 0);
            AddClip(siren, 3);
            siren.AddComponent<AudioSource>().clipLength = 3f;
            ButtonSound sound = siren.AddComponent<ButtonSound>();
            sound.active = ButtonSound.ActiveEvent.PLAY_SOUND;
            sound.mouseActive = true;
        }

        GameObject layer = new GameObject("Pass");
        layer.transform.localPosition = new Vector3(0, -8.36f, 0);
        layer.AddComponent<UXTween>();
        AddClip(Child(layer, "Show Lock"), 5);
        for (int n = 0; n <= 9; n++)
        {
            ButtonNum num = Child(layer, n.ToString()).AddComponent<ButtonNum>();
            num.numID = n;
            num.active = ButtonNum.ActiveEvent.CUSTOM_EVENT;
            num.mouseActive = true;
        }
        GameObject okObj = Child(layer, "OK");
        okObj.AddComponent<MemoryCard>();
        ButtonOK ok = okObj.AddComponent<ButtonOK>();
        ok.active = ButtonOK.ActiveEvent.CUSTOM_EVENT;
        ok.mouseActive = true;
        ButtonBack back = Child(layer, "Back").AddComponent<ButtonBack>();
        back.active = ButtonBack.ActiveEvent.CALL_LAYER;
        back.mouseActive = true;
        ButtonReset reset = Child(layer, "Reset").AddComponent<ButtonReset>();
        reset.active = ButtonReset.ActiveEvent.CUSTOM_EVENT;
        reset.mouseActive = true;
    }

    // Presses the object in one frame, releases it in the next, runs one second of frames and
    // prints what the screen shows.
    public static void Click(string name)
    {
        GameObject obj = GameObject.Find(name);
        if (obj == null)
        {
            Console.WriteLine(name + ": no object has this name");
            return;
        }
        Engine.Press(obj);
        Engine.Release(obj);
        Engine.RunFrames(60);

        GlobalVar global = Singleton<GlobalVar>.Instance;
        GameObject lockObj = GameObject.Find("Lock");
        string line = name + " | flag " + global.btFlagEnable
            + " | digits " + global.inputNum + " \"" + global.savePassLockNum + "\""
            + " | pro " + global.isProVer + " lock " + global.isLock
            + " | show " + GameObject.Find("Pass/Show Lock").GetComponent<MovieClip>().CurrentFrame()
            + " | Pass y " + Format(GameObject.Find("Pass").transform.localPosition.y)
            + " | Lock frame " + lockObj.GetComponent<MovieClip>().CurrentFrame() + " x " + Format(lockObj.transform.localPosition.x);
        foreach (string siren in Sirens)
        {
            GameObject sirenObj = GameObject.Find(siren);
            line += " | " + siren + " frame " + sirenObj.GetComponent<MovieClip>().CurrentFrame()
                + " x " + Format(sirenObj.transform.localPosition.x)
                + (sirenObj.GetComponent<AudioSource>().isPlaying ? " plays" : " silent");
        }
        Console.WriteLine(line);
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // A SpriteRenderer and a MovieClip of blank frames, each shown for delay frames.
    public static MovieClip AddClip(GameObject obj, int frames, int delay = 5)
    {
        obj.AddComponent<SpriteRenderer>();
        MovieClip clip = obj.AddComponent<MovieClip>();
        clip.bitmap = new Sprite[frames];
        clip.delay = new int[frames];
        for (int i = 0; i < frames; i++)
        {
            clip.bitmap[i] = new Sprite(obj.name + " " + i);
            clip.delay[i] = delay;
        }
        return clip;
    }

    private static string Format(float value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
