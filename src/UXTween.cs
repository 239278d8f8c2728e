/*
 * Animates one numeric property of a target GameObject, one step per frame. Tween stores the
 * target, property, easing choice, start value, change amount and duration, then raises activate.
 * Each Update advances an elapsed counter in frames or seconds, gets the eased value from the
 * UXEase component added in Start, and writes it into one axis of position, rotation or scale, or
 * into one color channel. The run ends on the first frame whose elapsed count reaches the
 * duration: that frame sets the complete flag and clears activate. A new Tween call replaces
 * whatever run is in progress.
 */
using UnityEngine;

/// <summary>
/// The tween's state lives in instance fields shared by Update, IdentifiedEase and
/// UpdateProperties, so each instance of this component animates one property of one object at a
/// time.
/// </summary>
public class UXTween : MonoBehaviour
{
    /// <summary>
    /// Enumerations
    /// </summary>
    // Tween props
    public enum Prop
    {
        /// <summary>
        /// Position and scale props write local values, rotation props write world Euler angles,
        /// and color props write one channel of a sprite color or a mesh material color.
        /// </summary>
        PositionX,
        PositionY,
        PositionZ,
        RotationX,
        RotationY,
        RotationZ,
        ScaleX,
        ScaleY,
        ScaleZ,
        ColorR,
        ColorG,
        ColorB,
        ColorA
    }
    // Ease equation functions
    public enum EaseEvent
    {
        LinearEase,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad,
        EaseInCubic,
        EaseOutCubic,
        EaseInOutCubic,
        EaseInQuart,
        EaseOutQuart,
        EaseInOutQuart,
        EaseInQuint,
        EaseOutQuint,
        EaseInOutQuint,
        EaseInSine,
        EaseOutSine,
        EaseInOutSine,
        EaseInExpo,
        EaseOutExpo,
        EaseInOutExpo,
        EaseInCirc,
        EaseOutCirc,
        EaseInOutCirc,
        EaseInElastic,
        EaseOutElastic,
        EaseInOutElastic,
        EaseInBack,
        EaseOutBack,
        EaseInOutBack,
        EaseInBounce,
        EaseOutBounce,
        EaseInOutBounce,
        /// <summary>
        /// None makes IdentifiedEase return 0, and UpdateProperties still writes that 0 into the
        /// chosen property on every frame the tween runs.
        /// </summary>
        None
    }
    // Tween event
    public enum TweenEvent
    {
        MOTION_FINISH,
        MOTION_STOP,
        MOTION_START,
        MOTION_RESUME,
        MOTION_CHANGE,
        MOTION_LOOP
    }

    /// <summary>
    /// Public Variables
    /// </summary>
    public bool activate = false;
    public TweenEvent tEvent = TweenEvent.MOTION_START;
    /// <summary>
    /// Length in seconds of each sampling window in RuntimeFrameRate; when a window runs out, its
    /// accumulated totals are cleared.
    /// </summary>
    public float updateInterval = 0.5F;

    /// <summary>
    /// Private Variables
    /// </summary>
    // properties
    private Prop _prop;
    /// <summary>
    /// Stays None until Tween sets it, so an update that runs before any Tween call gets 0 from
    /// IdentifiedEase.
    /// </summary>
    private EaseEvent _ease = EaseEvent.None;
    // easing component
    private UXEase _onEasing;
    // game object
    private GameObject _obj;
    // tween time
    private float _begin, _end, _sec;
    /// <summary>
    /// _iterationCount is elapsed time, in frames or seconds depending on _useSecond, and is
    /// compared against _sec; _accum and _frames are the running totals of RuntimeFrameRate's
    /// current window.
    /// </summary>
    private float _iterationCount, _accum;
    private int _frames;
    /// <summary>
    /// Starts at 0, so the first RuntimeFrameRate call already ends a window and sets this to
    /// updateInterval.
    /// </summary>
    private float _timeleft;
    /// <summary>
    /// When false, the duration is a frame count and the tween's real length depends on frame rate:
    /// a sec of 60 lasts one second at 60 fps but two seconds at 30 fps.
    /// </summary>
    private bool _useSecond;
    // complete flag
    private bool _complete;
    // sprite and model materials
    private MeshRenderer _3d;
    private SpriteRenderer _2d;

    /// <summary>
    /// Init Event
    /// </summary>
    void Start()
    {
        _complete = false;
        // Unity runs Start before this component's first Update, so the easing component exists
        // before IdentifiedEase calls into it.
        _onEasing = this.gameObject.AddComponent<UXEase>();
    }

    /// <summary>
    /// Frame Updater  
    /// </summary>
    void Update()
    {
        // Clearing activate from outside pauses the tween without touching elapsed time, and
        // setting it back resumes from the same point.
        if (!activate) return;

        // Both flags gate progress. After completion, setting activate to true alone does nothing
        // until the complete flag is cleared, for example by SetComplete(false) or a new Tween
        // call.
        if (!_complete)
        {
            // get frame rate
            RuntimeFrameRate();

            // add iterator
            this._iterationCount += this._useSecond ? Time.deltaTime : 1;

            // identify easeing
            float changeVal = IdentifiedEase();

            // update value
            this.UpdateProperties(changeVal);

            // The counter is advanced before the eased value is computed. The first frame is
            // therefore evaluated at 1 frame or one deltaTime rather than at 0, and in seconds
            // mode the last evaluated time can pass _sec by part of a frame. Example: sec 3 in
            // frame mode evaluates at 1, 2 and 3 and completes on the third frame, while sec 0
            // completes after a single update.
            if (this._iterationCount >= this._sec)
            {
                // Completion leaves the property at the last value written; nothing afterwards
                // snaps it to the end value.
                this._complete = true;
                this.activate = false;
            }
        }
    }

    /// <summary>
    /// Getter and Setter
    /// </summary>
    //--- Completed
    public bool GetCompleted()
    {
        return this._complete;
    }
    /// <summary>
    /// Setting true stops a running tween before its next step, without reaching the end value.
    /// Setting false while activate is true resumes from the current elapsed count. After a
    /// finished run that count already meets _sec, so the tween completes again after one more
    /// update.
    /// </summary>
    public void SetComplete(bool complete)
    {
        this._complete = complete;
    }

    /// <summary>
    /// Public Method
    /// </summary>
    public void
        Tween(GameObject obj, Prop prop,
                EaseEvent ease,
                float begin, float end, float sec, bool useSecond = false)
    {
        // register target object
        this._obj = obj;

        // register easing equation
        this._prop = prop;
        // Calling Tween during a run replaces its target, property and easing and restarts elapsed
        // time at 0. Values the earlier run already wrote are not restored.
        this._ease = ease;

        // parameters
        this._begin = begin;
        // Stores the change, not the target: begin 2 and end 5 give 3, which the easing functions
        // receive as their third argument, after begin.
        this._end = end - begin;    // destination calicurate
        // Duration in the unit chosen by useSecond. Update compares it with the elapsed counter,
        // and it is passed as the easing functions' last argument.
        this._sec = sec;
        // In seconds mode the counter advances by Time.deltaTime, which is scaled by
        // Time.timeScale, so a timeScale of 0 holds the tween in place.
        this._useSecond = useSecond;

        // reset iterator count
        this._iterationCount = 0;

        // complete flag
        this._complete = false;

        // tween activate
        this.activate = true;
    }

    /// <summary>
    /// Frame Updaters
    /// </summary>
    void RuntimeFrameRate()
    {
        // Each call subtracts the frame time from the window and adds the current frame's rate,
        // timeScale divided by deltaTime, to the totals; for example, timeScale 1 and deltaTime
        // 0.02 adds 50.
        this._timeleft -= Time.deltaTime;
        this._accum += Time.timeScale / Time.deltaTime;
        ++_frames;

        // Interval ended - start new interval
        if (this._timeleft <= 0.0)
        {
            // Once the window has used up updateInterval seconds, the totals are cleared and a new
            // window starts, so _accum and _frames only hold the current window's samples.
            this._timeleft = this.updateInterval;
            this._accum = 0;
            this._frames = 0;
        }
    }

    /// <summary>
    /// Easeing Functions
    /// </summary>
    private float IdentifiedEase()
    {
        // ease process
        float val = 0f;
        // Every easing call takes elapsed time, start value, change amount and duration in that
        // order. Switching the ease changes only which method is called, not how begin, end or sec
        // are passed in.
        switch (this._ease)
        {
            case EaseEvent.LinearEase:
                val = _onEasing.LinearEase(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInQuad:
                val = _onEasing.EaseInQuad(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseOutQuad:
                val = _onEasing.EaseOutQuad(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInOutQuad:
                val = _onEasing.EaseInOutQuad(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInCubic:
                val = _onEasing.EaseInCubic(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseOutCubic:
                val = _onEasing.EaseOutCubic(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInOutCubic:
                val = _onEasing.EaseInOutCubic(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInQuart:
                val = _onEasing.EaseInQuart(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseOutQuart:
                val = _onEasing.EaseOutQuart(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInOutQuart:
                val = _onEasing.EaseInOutQuart(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInQuint:
                val = _onEasing.EaseInQuint(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseOutQuint:
                val = _onEasing.EaseOutQuint(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInOutQuint:
                val = _onEasing.EaseInOutQuint(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInSine:
                val = _onEasing.EaseInSine(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseOutSine:
                val = _onEasing.EaseOutSine(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInOutSine:
                val = _onEasing.EaseInOutSine(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInExpo:
                val = _onEasing.EaseInExpo(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseOutExpo:
                val = _onEasing.EaseOutExpo(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInOutExpo:
                val = _onEasing.EaseInOutExpo(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInCirc:
                val = _onEasing.EaseInCirc(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseOutCirc:
                val = _onEasing.EaseOutCirc(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInOutCirc:
                val = _onEasing.EaseInOutCirc(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInElastic:
                val = _onEasing.EaseInElastic(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseOutElastic:
                val = _onEasing.EaseOutElastic(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInOutElastic:
                val = _onEasing.EaseInOutElastic(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInBack:
                val = _onEasing.EaseInBack(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseOutBack:
                val = _onEasing.EaseOutBack(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInOutBack:
                val = _onEasing.EaseInOutBack(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInBounce:
                val = _onEasing.EaseInBounce(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseOutBounce:
                val = _onEasing.EaseOutBounce(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.EaseInOutBounce:
                val = _onEasing.EaseInOutBounce(_iterationCount, _begin, _end, _sec);
                break;
            case EaseEvent.None:
                val = 0f;
                break;
        }
        return val;
    }

    /// <summary>
    /// Update Properties
    /// </summary>
    void UpdateProperties(float changeVal)
    {
        // apply easing
        switch (this._prop)
        {

            // position - x
            case Prop.PositionX:
                // Each position, rotation and scale case rebuilds the whole vector from the
                // current values of the two untouched axes, so changes other code makes to those
                // axes are kept.
                _obj.transform.localPosition =
                    new Vector3(changeVal,
                                this._obj.transform.localPosition.y,
                                this._obj.transform.localPosition.z);
                break;
            // position - y
            case Prop.PositionY:
                _obj.transform.localPosition =
                    new Vector3(this._obj.transform.localPosition.x,
                                changeVal,
                                this._obj.transform.localPosition.z);
                break;
            // position - z
            case Prop.PositionZ:
                _obj.transform.localPosition =
                    new Vector3(this._obj.transform.localPosition.x,
                                this._obj.transform.localPosition.y,
                                changeVal);
                break;

            // rotation - x
            case Prop.RotationX:
                // Rotation goes through world-space eulerAngles, unlike the local position and
                // scale cases. The untouched angles are read back from the current rotation each
                // frame, and Unity may report them in an equivalent form, such as 0 to 360, rather
                // than exactly as last set.
                _obj.transform.eulerAngles = new Vector3(changeVal,
                     this._obj.transform.eulerAngles.y,
                     this._obj.transform.eulerAngles.z);
                break;
            // rotation - y
            case Prop.RotationY:
                _obj.transform.eulerAngles = new Vector3(this._obj.transform.eulerAngles.x,
                     changeVal,
                     this._obj.transform.eulerAngles.z);
                break;
            // rotation - z
            case Prop.RotationZ:
                _obj.transform.eulerAngles = new Vector3(this._obj.transform.eulerAngles.x,
                     this._obj.transform.eulerAngles.y,
                     changeVal);
                break;

            // scale - x
            case Prop.ScaleX:
                // localScale is relative to the parent, so the object's size in the world also
                // follows the parent's scale.
                _obj.transform.localScale =
                    new Vector3(changeVal,
                                this._obj.transform.localScale.y,
                                this._obj.transform.localScale.z);
                break;
            // scale - y
            case Prop.ScaleY:
                _obj.transform.localScale =
                    new Vector3(this._obj.transform.localScale.x,
                                changeVal,
                                this._obj.transform.localScale.z);
                break;
            // scale - z
            case Prop.ScaleZ:
                _obj.transform.localScale =
                    new Vector3(this._obj.transform.localScale.x,
                                this._obj.transform.localScale.y,
                                changeVal);
                break;

            // color e.g.) color of sprite
            case Prop.ColorR:
                // Color values use Unity's 0 to 1 channel scale, so begin and end for color props
                // are given in that range; for example, ColorA from 0 to 1 fades a sprite in.
                if (_obj.GetComponent<SpriteRenderer>() != null)
                {
                    // _2d serves only as a handle for this write; the sprite renderer is looked up
                    // again on every frame.
                    this._2d = _obj.GetComponent<SpriteRenderer>();
                    this._2d.color = new Color(changeVal,
                                                this._2d.color.g,
                                                this._2d.color.b,
                                                this._2d.color.a);
                }
                if (_obj.GetComponent<MeshRenderer>() != null)
                {
                    // Renderer.material gives this renderer its own material instance on first
                    // access, so the color change stays on this object rather than on a material
                    // it shares with others.
                    _obj.GetComponent<Renderer>().material.color = new Color(changeVal,
                                               _obj.GetComponent<Renderer>().material.color.g,
                                               _obj.GetComponent<Renderer>().material.color.b,
                                               _obj.GetComponent<Renderer>().material.color.a);
                }
                break;
            case Prop.ColorG:
                if (_obj.GetComponent<SpriteRenderer>() != null)
                {
                    this._2d = _obj.GetComponent<SpriteRenderer>();
                    this._2d.color = new Color(this._2d.color.r,
                                                changeVal,
                                                this._2d.color.b,
                                                this._2d.color.a);
                }
                if (_obj.GetComponent<MeshRenderer>() != null)
                {
                    _obj.GetComponent<Renderer>().material.color = new Color(_obj.GetComponent<Renderer>().material.color.r,
                                                changeVal,
                                                _obj.GetComponent<Renderer>().material.color.b,
                                                _obj.GetComponent<Renderer>().material.color.a);
                }
                break;
            case Prop.ColorB:
                if (_obj.GetComponent<SpriteRenderer>() != null)
                {
                    this._2d = _obj.GetComponent<SpriteRenderer>();
                    this._2d.color = new Color(this._2d.color.r,
                                                this._2d.color.g,
                                                changeVal,
                                                this._2d.color.a);
                }
                if (_obj.GetComponent<MeshRenderer>() != null)
                {
                    _obj.GetComponent<Renderer>().material.color = new Color(_obj.GetComponent<Renderer>().material.color.r,
                                                 _obj.GetComponent<Renderer>().material.color.g,
                                                changeVal,
                                               _obj.GetComponent<Renderer>().material.color.a);
                }
                break;
            case Prop.ColorA:
                // Alpha is written through the same two branches as the other channels; an object
                // with neither a SpriteRenderer nor a MeshRenderer is left unchanged by any color
                // prop.
                if (_obj.GetComponent<SpriteRenderer>() != null)
                {
                    this._2d = _obj.GetComponent<SpriteRenderer>();
                    this._2d.color = new Color(this._2d.color.r,
                                                this._2d.color.g,
                                                this._2d.color.b,
                                                changeVal);
                }
                if (_obj.GetComponent<MeshRenderer>() != null)
                {
                    _obj.GetComponent<Renderer>().material.color = new Color(_obj.GetComponent<Renderer>().material.color.r,
                                                _obj.GetComponent<Renderer>().material.color.g,
                                                _obj.GetComponent<Renderer>().material.color.b,
                                                changeVal);
                }
                // A Prop value outside the listed cases matches no branch, so that frame writes
                // nothing.
                break;
        }
    }

}
