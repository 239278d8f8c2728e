/*
 * Sprite button that reacts to Unity's mouse callbacks on a BoxCollider2D it adds to itself at
 * start. A press with the configured mouse button swaps in pressImg and enlarges the object.
 * Release or exit restores the scale recorded at start. The `state` setting picks which callback
 * runs ActiveBy, which loads a scene or opens a URL. Each frame, Render puts releasedImg back
 * whenever mouseEvent is None or Released. Other scripts read or overwrite mouseEvent through
 * GetMouseState and SetMouseEvent.
 */
using UnityEngine;

public class Button : MonoBehaviour 
{
	public enum ActiveEvent{GOTO_SCENE, OPEN_URL}
	public enum StateEvent{DOWN = 0, WHILE_DOWN, UP, OUT}
	/// <summary>
	/// Cast to int, the value is the button index given to Input.GetMouseButtonDown/Up: Left 0,
	/// Right 1, Middle 2. Start resets it to Left, overriding the inspector.
	/// </summary>
	public enum MouseInputHandle{Left = 0, Right, Middle} //mouseInput
	public enum MouseEventListener{None = 0, Released, Press, DoubleClick, OnMouseOver, OnMouseOut}
	private enum TouchEventListener{None = 0, OutTouched, OnTouch, DoubleTouch}
	
	public MouseInputHandle mouseInput;
	public Sprite releasedImg;
	public Sprite pressImg;
	
	public StateEvent state;
	public ActiveEvent active;
	
	public string toScene;
	public string opURL;
	public string appURL;
	
	private MouseEventListener mouseEvent;
	private TouchEventListener touchEvent;
	
	public bool mouseActive;
	public bool touchActive;
	
	/// <summary>
	/// Resting scale captured in Start. A press sets scale to rest plus addScale (1,1 becomes
	/// 1.1,1.1), and release or exit sets it back to these values.
	/// </summary>
	private float curScaleX, curScaleY;
	private float addScaleX = 0.1f;
	private float addScaleY = 0.1f;
	
	// Use this for initialization
	void Start () 
	{
		// OnMouseDown, OnMouseUp and OnMouseExit are only sent to objects with a collider, so the
		// button needs this to receive clicks.
		this.gameObject.AddComponent<BoxCollider2D>();
		mouseInput = MouseInputHandle.Left;
		mouseEvent = MouseEventListener.None;
		touchEvent = TouchEventListener.None;
		
		// Read before any press can change the scale, so the restore values are the unpressed
		// size.
		curScaleX = this.transform.localScale.x;
		curScaleY = this.transform.localScale.y;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Render();
	}
	
	void ActiveBy()
	{
		switch (active)
		{
			case ActiveEvent.GOTO_SCENE:
				Application.LoadLevel(toScene);
				break;			
			case ActiveEvent.OPEN_URL:
				// The two strings are joined with no separator, so opURL "a/" and appURL "b" open
				// "a/b".
				Application.OpenURL(opURL + appURL);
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
			// OnMouseUp does not change the sprite; the pressed image stays until mouseEvent
			// becomes Released or None and this per-frame check swaps it back.
			if (mouseEvent == MouseEventListener.Released || mouseEvent == MouseEventListener.None)
			{
				GetComponent<SpriteRenderer>().sprite = releasedImg;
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
			// Press only counts when the configured button went down this frame; otherwise
			// mouseEvent keeps its last value, which SetMouseEvent may have set to Press.
			if (Input.GetMouseButtonDown((int)mouseInput))
				mouseEvent = MouseEventListener.Press;
			
			if (mouseEvent == MouseEventListener.Press)
			{
				GetComponent<SpriteRenderer>().sprite = pressImg;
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
			// Leaving the collider sets None, so the next Render shows releasedImg even while the
			// button is still held.
			mouseEvent = MouseEventListener.None;
			if (state == StateEvent.OUT)
				ActiveBy();
			
			this.transform.localScale = new Vector3(curScaleX, curScaleY, 1);
		}
	}
	
	public void SetMouseEvent(Button.MouseEventListener mEvent)
	{
		mouseEvent = mEvent;
	}
}
