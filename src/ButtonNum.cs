/*
 * One keypad digit button. On release it appends its numID, as text, to the shared savePassLockNum
 * and raises the shared inputNum, up to four digits. The new count is passed to the "Pass/Show
 * Lock" clip so the display follows the entry. Press and release shrink the sprite and restore it,
 * and the active and state fields pick what ActiveBy does. ButtonOK checks the entered code by
 * reading the same shared fields.
 */
using UnityEngine;

public class ButtonNum : MonoBehaviour {

	public enum ActiveEvent {GOTO_SCENE, OPEN_URL, PLAY_SOUND, CALL_LAYER, CUSTOM_EVENT};
	
	public enum StateEvent {DOWN=0, WHILE_DOWN=1, UP=2, OUT=3};
	
	public enum MouseInputHandle {
		Left=0,
		Right=1,
		Middle=2
	};
		
	public enum MouseEventListener {
		None=0,
		Released, 
		Press, 
		DoubleClick, 
		OnMouseOver, 
		OnMouseOut
	};
	
	// Call Event
	public MouseInputHandle mouseInput = MouseInputHandle.Left;
	/// <summary>
	/// DOWN fires ActiveBy on press, UP on release and OUT on exit; no handler here checks
	/// WHILE_DOWN.
	/// </summary>
	public StateEvent state = StateEvent.DOWN;
	public ActiveEvent active = ActiveEvent.GOTO_SCENE;
	
	public string toScene;
	public string opURL;
	// ---- 
	
	private MouseEventListener mouseEvent = MouseEventListener.None;
	
	private enum TouchEventListener {None=0, OutTouched, OnTouch, DoubleTouch};
	private TouchEventListener touchEvent = TouchEventListener.None;	
	
	public bool mouseActive = false;
	public bool touchActive = false;

	// Number
	public int numID = 0;

	// Size
	private float addScaleX = -0.1f;
	/// <summary>
	/// On press, each axis shrinks by 0.1 from the scale recorded in Start.
	/// </summary>
	private float addScaleY = -0.1f;
	
	private float curScaleX;
	private float curScaleY;
	// ---
	
	// PassLayer
	private GameObject passLayer;
	// ----
	
	
	void Start () {
		
		// PassLayer
		passLayer = GameObject.Find ("Pass");
		// ----
		
		gameObject.AddComponent<BoxCollider2D> ();
		// ----

		mouseInput = MouseInputHandle.Left;		
		// mouseInput was just forced to Left, so choosing another mouse button in the Inspector is
		// ignored.
		mouseEvent = MouseEventListener.None;
		touchEvent = TouchEventListener.None;		
		
		// Size
		curScaleX = transform.localScale.x;
		curScaleY = transform.localScale.y;
		// ----
	}
	
	
	void Update () {
		Render ();		
	}
	
	// Active
	void ActiveBy () {
		switch (active) {
			case ActiveEvent.GOTO_SCENE:
				Application.LoadLevel (toScene); 
				break;
				
			case ActiveEvent.OPEN_URL:
				Application.OpenURL (opURL);
				break;
				
			case ActiveEvent.PLAY_SOUND:
				// In the full version, pressing a playing sound again does not stop it; in the
				// free version it does. A silent sound starts, and it loops only in the full
				// version.
				if (GetComponent<AudioSource>().isPlaying == true) {
					// FreeMode
					if (Singleton<GlobalVar>.Instance.isProVer == false) {
						GetComponent<AudioSource>().Stop ();
					}
					// ----
				} else {
					// ProMode
					if (Singleton<GlobalVar>.Instance.isProVer == true) {
						GetComponent<AudioSource> ().Play ();
						GetComponent<AudioSource>().loop = true;
						GetComponent<MovieClip> ().Stop (2);
					// ---- 
					// FreeMode
					} else {
						GetComponent<AudioSource> ().Play ();
						GetComponent<AudioSource>().loop = false;
						GetComponent<MovieClip> ().Stop (1);
					}
					// ---- 
				}
				break;
				
			case ActiveEvent.CALL_LAYER:
				break;
				
			case ActiveEvent.CUSTOM_EVENT:
				break;
		}
	}
	
	// Get 
	public MouseEventListener GetMouseState () {
		return mouseEvent;
	}
	// ---

	void Render () {
		if (mouseActive) {
			if (mouseEvent != MouseEventListener.Released) {	
				if (mouseEvent == MouseEventListener.None) {
				}
			}
		}
		if (touchActive) {
		}
	}
	
	void DeviceInput () {				
		if (mouseActive) {
			if (Input.GetMouseButtonUp (((int)mouseInput))) {
				mouseEvent = MouseEventListener.Released;
			}
			
			if (Input.GetMouseButtonDown (((int)mouseInput))) {
				mouseEvent = MouseEventListener.Press;
			}
		}
	}

	void OnMouseDown () {
		if (mouseActive) {
			// Press is set only when the chosen mouse button went down this frame, and the shrink
			// happens only then.
			if (Input.GetMouseButtonDown (((int)mouseInput))) {
				mouseEvent = MouseEventListener.Press;
			}
			
			if (mouseEvent == MouseEventListener.Press) {
				if (state == StateEvent.DOWN) { 
					ActiveBy (); 
				}
				
				transform.localScale = new Vector3 (curScaleX + addScaleX, curScaleY + addScaleY, 1);				
			}
		}
	}

	void OnMouseUp () {
		if (mouseActive) {
			// Up
			if (Input.GetMouseButtonUp (((int)mouseInput))) {
				mouseEvent = MouseEventListener.Released;
				if (state == StateEvent.UP) { 
					ActiveBy (); 
				}
				transform.localScale = new Vector3 (curScaleX , curScaleY, 1);

				// Input Lock_Num
				if (Singleton<GlobalVar>.Instance.inputNum < 4) {
					Singleton<GlobalVar>.Instance.savePassLockNum += numID.ToString();	
					Singleton<GlobalVar>.Instance.inputNum++;
					
					GameObject inputLock = GameObject.Find ("Pass/Show Lock");
					inputLock.GetComponent<MovieClip> ().Stop (Singleton<GlobalVar>.Instance.inputNum);
				}
				// ----
			}			
		}
	}	
	void OnMouseExit () {
		if (mouseActive) {
			mouseEvent = MouseEventListener.None;
			if (state == StateEvent.OUT) { 
				ActiveBy (); 
			}			
			transform.localScale = new Vector3 (curScaleX, curScaleY, 1);
		}
	}

	public void SetMouseEvent (MouseEventListener mEvent) {
		mouseEvent = mEvent;
	}
}
