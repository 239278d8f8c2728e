/*
 * Acts as the keypad's back button. A press shrinks the sprite and a release restores it. When the
 * shared btFlagEnable is 2, the release closes the keypad without checking any code: it moves the
 * lock and the three siren buttons back to x 0, resets the shared digit count and its display, and
 * tweens the "Pass" layer. It also sets btFlagEnable to 3, so that Update can wait for the tween
 * to end and then clear the flag to 0. The active and state fields pick what a press does.
 */
using UnityEngine;

public class ButtonBack : MonoBehaviour {

	public enum ActiveEvent {GOTO_SCENE, OPEN_URL, PLAY_SOUND, CALL_LAYER};
	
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
	/// Chooses which handler calls ActiveBy: DOWN fires in OnMouseDown, UP in OnMouseUp and OUT in
	/// OnMouseExit; no handler here checks WHILE_DOWN.
	/// </summary>
	public StateEvent state = StateEvent.DOWN;
	public ActiveEvent active = ActiveEvent.GOTO_SCENE;
	
	public string toScene;
	public string opURL;
	// ---- 
	
	private MouseEventListener mouseEvent = MouseEventListener.None;
	
	private enum TouchEventListener {None=0, OutTouched, OnTouch, DoubleTouch};
	private TouchEventListener touchEvent = TouchEventListener.None;	
	
	/// <summary>
	/// Every mouse handler does nothing unless this is turned on, and it defaults to false.
	/// </summary>
	public bool mouseActive = false;
	public bool touchActive = false;

	// Size
	private float addScaleX = -0.1f;
	/// <summary>
	/// Added to the resting scale on press, so a button at scale 1 shrinks to 0.9 while held.
	/// </summary>
	private float addScaleY = -0.1f;

	/// <summary>
	/// Resting scale, recorded once in Start; release and exit both return to it.
	/// </summary>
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
		// Start always sets mouseInput to Left just before this, so choosing Right or Middle in
		// the Inspector has no effect.
		mouseEvent = MouseEventListener.None;
		touchEvent = TouchEventListener.None;		
		
		// Size
		curScaleX = transform.localScale.x;
		curScaleY = transform.localScale.y;
		// ----
	}
	
	
	void Update () {
		Render ();

		// PassLayer
		if (Singleton<GlobalVar>.Instance.btFlagEnable == 3) {
			// Runs only while the flag is 3. Clearing the tween's completed mark first lets the
			// end of the next tween be seen, and setting the flag back to 0 ends this per-frame
			// check.
			if (passLayer.GetComponent<UXTween> ().GetCompleted () == true) {
				passLayer.GetComponent<UXTween> ().SetComplete (false);
				Singleton<GlobalVar>.Instance.btFlagEnable = 0;
			}
		}
		// ----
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
				// A press on a playing sound stops it only in the free version; in the full
				// version the looping sound keeps going.
				if (GetComponent<AudioSource>().isPlaying == true) {
					// FreeMode
					if (Singleton<GlobalVar>.Instance.isProVer == false) {
						GetComponent<AudioSource>().Stop ();
					}
					// ----
				} else {
					// ProMode
					if (Singleton<GlobalVar>.Instance.isProVer == true) {
						// A silent button starts its sound. In the full version it loops and its
						// MovieClip is stopped at 2; in the free version it plays once and the
						// clip is stopped at 1.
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
			if (Input.GetMouseButtonUp (((int)mouseInput))) {
				mouseEvent = MouseEventListener.Released;
				if (state == StateEvent.UP) { 
					ActiveBy (); 
				}
				transform.localScale = new Vector3 (curScaleX , curScaleY, 1);

				// CheckLock
				if (Singleton<GlobalVar>.Instance.btFlagEnable == 2) {

					// PassLayer
					Singleton<GlobalVar>.Instance.btFlagEnable = 3;

					// Runs only when btFlagEnable is 2, and moving the flag to 3 hands control to
					// Update. The lock and the three siren buttons are set back to local x 0,
					// keeping their y and z.
					GameObject lock_lightOn = GameObject.Find ("Lock");				
					lock_lightOn.transform.localPosition = new Vector3 (0, lock_lightOn.transform.localPosition.y, lock_lightOn.transform.localPosition.z);
					
					GameObject police = GameObject.Find ("BtPolice");
					police.transform.localPosition = new Vector3 (0, police.transform.localPosition.y, police.transform.localPosition.z);
					
					GameObject fire = GameObject.Find ("BtFire");
					fire.transform.localPosition = new Vector3 (0, fire.transform.localPosition.y, fire.transform.localPosition.z);
					
					GameObject ambu = GameObject.Find ("BtAmbulance");
					ambu.transform.localPosition = new Vector3 (0, ambu.transform.localPosition.y, ambu.transform.localPosition.z);

					// The digit count goes back to 0 and the Show Lock clip is given that count,
					// so the display matches zero digits; then the Pass layer is tweened on its Y
					// axis.
					Singleton<GlobalVar>.Instance.inputNum = 0;
					GameObject inputLock = GameObject.Find ("Pass/Show Lock");
					inputLock.GetComponent<MovieClip> ().Stop (Singleton<GlobalVar>.Instance.inputNum);
					passLayer.GetComponent<UXTween> ().Tween (passLayer, UXTween.Prop.PositionY, UXTween.EaseEvent.EaseOutBack, 0, -8.36f, 10, false);		

				}
				// ----

			}			
		}
	}	
	void OnMouseExit () {
		if (mouseActive) {
			// Leaving the button drops any press state and restores the size, so dragging off the
			// button never leaves it shrunken.
			mouseEvent = MouseEventListener.None;
			if (state == StateEvent.OUT) { 
				ActiveBy (); 
			}			
			transform.localScale = new Vector3 (curScaleX, curScaleY, 1);
		}
	}
	
	/// <summary>
	/// Lets other code overwrite the stored mouse state that GetMouseState returns.
	/// </summary>
	public void SetMouseEvent (MouseEventListener mEvent) {
		mouseEvent = mEvent;
	}
}
