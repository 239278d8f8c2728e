/*
 * Pass button that, at start, loads a saved lock key through MemoryCard and, if one exists, flags
 * GlobalVar.isLock and passes 1 to its MovieClip. When it is released while GlobalVar.btFlagEnable
 * is 0, it sets the flag to 1. It then moves itself and the BtPolice, BtFire and BtAmbulance
 * objects to fixed x positions, clears the entered digits and starts a UXTween on the "Pass"
 * layer. Update polls that tween and moves the flag to 2 when the tween completes. A press shrinks
 * the button, and release or exit restores its size. ActiveBy can also load a scene, open a URL or
 * toggle the AudioSource.
 */
using UnityEngine;

public class ButtonPass : MonoBehaviour
{
    public enum ActiveEvent { GOTO_SCENE, OPEN_URL, PLAY_SOUND, CALL_LAYER}
    public enum StateEvent { DOWN = 0, WHILE_DOWN, UP, OUT }
    public enum MouseInputHandle { Left = 0, Right, Middle } //mouseInput
    public enum MouseEventListener { None = 0, Released, Press, DoubleClick, OnMouseOver, OnMouseOut }
    private enum TouchEventListener { None = 0, OutTouched, OnTouch, DoubleTouch }

    public MouseInputHandle mouseInput;

    public StateEvent state;
    public ActiveEvent active;

    public string toScene;
    public string opURL;

    private MouseEventListener mouseEvent;
    private TouchEventListener touchEvent;

    public bool mouseActive;
    public bool touchActive;

    private float curScaleX, curScaleY;
    /// <summary>
    /// Negative, so a press shrinks the button: a scale of 1.0 becomes 0.9.
    /// </summary>
    private float addScaleX = -0.1f;
    private float addScaleY = -0.1f;
    /// <summary>
    /// When true, Start wipes all MemoryCard data before the key is read, so the load below sees
    /// the emptied store.
    /// </summary>
    private bool _debug = false;
    private string _key = string.Empty;
    /// <summary>
    /// Found by name in Start; Update and OnMouseUp call GetComponent&lt;UXTween&gt; on it, so a
    /// scene object named "Pass" with a UXTween must exist.
    /// </summary>
    private GameObject passLayer;

    void Start()
    {
        passLayer = GameObject.Find("Pass");
        this.gameObject.AddComponent<BoxCollider2D>();
        mouseInput = MouseInputHandle.Left;
        mouseEvent = MouseEventListener.None;
        touchEvent = TouchEventListener.None;

        curScaleX = this.transform.localScale.x;
        curScaleY = this.transform.localScale.y;

        if (_debug == true)
        {
            this.GetComponent<MemoryCard>().RemoveAllSaved();
        }

        _key = this.GetComponent<MemoryCard>().LoadStringData(Singleton<GlobalVar>.Instance.savePassLockKey);
        // Any non-empty stored key marks the lock as set for the session.
        if (_key.Length > 0)
        {
            Debug.Log("_key " + _key);
            this.GetComponent<MovieClip>().Stop(1);
            Singleton<GlobalVar>.Instance.isLock = true;
        }
    }

    void Update()
    {
        Render();

        // btFlagEnable acts as a stage counter: 0 idle, 1 after a release has started the Pass
        // tween, 2 once that tween reports completion. SetComplete(false) clears the tween's flag
        // so that a later tween's completion is not taken as already done.
        if (Singleton<GlobalVar>.Instance.btFlagEnable == 1)
        {
            if (passLayer.GetComponent<UXTween>().GetCompleted() == true)
            {
                passLayer.GetComponent<UXTween>().SetComplete(false);
                Singleton<GlobalVar>.Instance.btFlagEnable = 2;
            }
        }
    }

    void ActiveBy()
    {
        switch (active)
        {
            case ActiveEvent.GOTO_SCENE:
                Application.LoadLevel(toScene);
                break;
            case ActiveEvent.OPEN_URL:
                Application.OpenURL(opURL);
                break;
            case ActiveEvent.PLAY_SOUND:
                // Toggle: when the clip is playing, the pro version lets it keep playing and the
                // free version stops it. When it is not playing, both versions start it; the pro
                // version loops and passes 2 to MovieClip.Stop, and the free version plays once
                // and passes 1.
                if (GetComponent<AudioSource>().isPlaying == true)
                {
                    if (Singleton<GlobalVar>.Instance.isProVer == true)
                    {   // continue
                    }
                    else
                    {
                        GetComponent<AudioSource>().Stop();
                    }
                }
                else
                {
                    if (Singleton<GlobalVar>.Instance.isProVer == true)
                    {
                        GetComponent<AudioSource>().Play();
                        GetComponent<AudioSource>().loop = true;
                        GetComponent<MovieClip>().Stop(2);
                    }
                    else
                    {
                        GetComponent<AudioSource>().Play();
                        GetComponent<AudioSource>().loop = false;
                        GetComponent<MovieClip>().Stop(1);
                    }
                }
                break;
            case ActiveEvent.CALL_LAYER:
                break;
        }
    }

    public MouseEventListener GetMouseState()
    {
        return mouseEvent;
    }

    void Render()
    {
        if (mouseActive == true)
        {
            if (mouseEvent != MouseEventListener.Released && mouseEvent == MouseEventListener.None)
            {
            }
        }

        if (touchActive == true)
        {
        }

    }

    void DeviceInput()
    {
        if (mouseActive == true)
        {
            if (Input.GetMouseButtonUp((int)mouseInput))
                mouseEvent = MouseEventListener.Released;

            if (Input.GetMouseButtonDown((int)mouseInput))
                mouseEvent = MouseEventListener.Press;
        }
    }

    void OnMouseDown()
    {
        if (mouseActive == true)
        {
            if (Input.GetMouseButtonDown((int)mouseInput))
                mouseEvent = MouseEventListener.Press;

            if (mouseEvent == MouseEventListener.Press)
            {
                if (state == StateEvent.DOWN)
                    ActiveBy();

                this.transform.localScale = new Vector3(curScaleX + addScaleX, curScaleY + addScaleY, 1);
            }
        }
    }

    void OnMouseUp()
    {
        if (mouseActive == true)
        {
            if (Input.GetMouseButtonUp((int)mouseInput))
            {
                mouseEvent = MouseEventListener.Released;
                // With state UP, ActiveBy runs before the layout change below, so a scene load or
                // URL fires first.
                if (state == StateEvent.UP)
                    ActiveBy();

                this.transform.localScale = new Vector3(curScaleX, curScaleY, 1);

                // Only a release while the flag is 0 runs this block. Setting it to 1 makes
                // further releases skip it until something sets the flag back to 0.
                if (Singleton<GlobalVar>.Instance.btFlagEnable == 0)
                {
                    Singleton<GlobalVar>.Instance.btFlagEnable = 1;
                    // The x values are absolute positions, not offsets. y and z are copied so only
                    // horizontal placement changes.
                    this.transform.localPosition = new Vector3(-8.0f, this.transform.localPosition.y, this.transform.localPosition.z);

                    GameObject bt_police = GameObject.Find("BtPolice");	
                    bt_police.transform.localPosition = new Vector3(-12.0f, bt_police.transform.localPosition.y, bt_police.transform.localPosition.z);

                    GameObject bt_fire = GameObject.Find("BtFire");
                    bt_fire.transform.localPosition = new Vector3(-12.0f, bt_fire.transform.localPosition.y, bt_fire.transform.localPosition.z);

                    GameObject bt_ambulance = GameObject.Find("BtAmbulance");
                    bt_ambulance.transform.localPosition = new Vector3(-12.0f, bt_ambulance.transform.localPosition.y, bt_ambulance.transform.localPosition.z);

                    // Clearing the stored digits and the counter resets entry. The counter, now 0,
                    // is then passed to the Show Lock MovieClip so its display matches zero
                    // digits.
                    Singleton<GlobalVar>.Instance.savePassLockNum = string.Empty;
                    Singleton<GlobalVar>.Instance.inputNum = 0;
                    GameObject show_lock = GameObject.Find("Pass/Show Lock");
                    show_lock.GetComponent<MovieClip>().Stop(Singleton<GlobalVar>.Instance.inputNum);
                    // Starts a bounce-eased PositionY tween on the Pass layer. Update watches for
                    // this tween's completion to move btFlagEnable from 1 to 2.
                    passLayer.GetComponent<UXTween>().Tween(passLayer, UXTween.Prop.PositionY, UXTween.EaseEvent.EaseInBounce, -8.36f, 0.0f, 15.0f, false);
                }
            }
        }
    }

    void OnMouseExit()
    {
        if (mouseActive == true)
        {
            mouseEvent = MouseEventListener.None;
            if (state == StateEvent.OUT)
                ActiveBy();

            this.transform.localScale = new Vector3(curScaleX, curScaleY, 1);
        }
    }

    public void SetMouseEvent(MouseEventListener mEvent)
    {
        mouseEvent = mEvent;
    }
}
