/*
 * Sound toggle button. ActiveBy only starts or stops the AudioSource while GlobalVar.btFlagEnable
 * is 0. It passes 1 or 2 to the MovieClip on start and 0 on stop. Update polls the AudioSource
 * every frame. In the free version, when nothing is playing, it calls Stop and passes 0 to the
 * MovieClip, which returns the display after a single play ends. The pro version loops, so that
 * reset does not happen while the loop runs. Press shrinks the button, and release or exit
 * restores its start size.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
    public enum ActiveEvent { GOTO_SCENE, OPEN_URL, PLAY_SOUND }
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

    void Start()
    {
        // Required for Unity to deliver the OnMouse callbacks to this object.
        this.gameObject.AddComponent<BoxCollider2D>();
        mouseInput = MouseInputHandle.Left;
        mouseEvent = MouseEventListener.None;
        touchEvent = TouchEventListener.None;

        curScaleX = this.transform.localScale.x;
        curScaleY = this.transform.localScale.y;
    }

    void Update()
    {
        Render();

        // This check runs every frame while idle, not only when a clip ends. In the free version
        // it keeps passing 0 to the MovieClip whenever the source is silent.
        if (GetComponent<AudioSource>().isPlaying == false)
        {
            if (Singleton<GlobalVar>.Instance.isProVer == true)
            {   // continue
            }
            else
            {
                GetComponent<AudioSource>().Stop();
                GetComponent<MovieClip>().Stop(0);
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
                // Taps do nothing while btFlagEnable is 1 or 2, that is, after a pass release set
                // it and before something returns it to 0.
                if (Singleton<GlobalVar>.Instance.btFlagEnable == 0)
                {
                    if (GetComponent<AudioSource>().isPlaying == true)
                    {
                        if (Singleton<GlobalVar>.Instance.isProVer == true)
                        {   // continue
                        }
                        else
                        {
                            GetComponent<AudioSource>().Stop();
                            // The free version's manual stop sets the same display state that
                            // Update sets when a single play finishes.
                            GetComponent<MovieClip>().Stop(0);
                        }
                    }
                    else
                    {
                        if (Singleton<GlobalVar>.Instance.isProVer == true)
                        {
                            // The pro version loops, so isPlaying stays true and Update's idle
                            // reset does not run.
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
                }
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

                // Applies the negative addScale, so a press shrinks the button below its resting
                // size.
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
                if (state == StateEvent.UP)
                    ActiveBy();

                this.transform.localScale = new Vector3(curScaleX, curScaleY, 1);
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

            // Exit restores the resting scale even if the button is still held.
            this.transform.localScale = new Vector3(curScaleX, curScaleY, 1);
        }
    }

    public void SetMouseEvent(MouseEventListener mEvent)
    {
        mouseEvent = mEvent;
    }
}
