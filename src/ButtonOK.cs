/*
 * Keypad confirm button. On release with exactly four digits entered, it checks them against the
 * code MemoryCard keeps under savePassLockKey. If no code is saved yet, the entry is saved and the
 * full version is switched on. If a code is saved, a match clears isLock and stops all three
 * sirens, while a mismatch changes nothing. In every case it then moves the lock and siren buttons
 * back to x 0, zeroes the digit count, and tweens the Pass layer with btFlagEnable set to 3.
 * ButtonBack's Update clears that flag to 0 once the tween completes.
 */
using UnityEngine;

public class ButtonOK : MonoBehaviour {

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
	/// DOWN fires ActiveBy on press, UP on release and OUT on exit; WHILE_DOWN is never checked
	/// here.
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
	
	// Size
	private float addScaleX = -0.1f;
	/// <summary>
	/// Subtracted from the resting scale while the button is held; for example, 1 becomes 0.9.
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
		// Start has just forced mouseInput to Left, overriding any Inspector choice.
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
				// A playing sound is stopped only in the free version. A silent one starts,
				// looping in the full version and playing once in the free one.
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
				if (Singleton<GlobalVar>.Instance.inputNum == 4) {

					// PassLayer
					Singleton<GlobalVar>.Instance.btFlagEnable = 3;

					// Reached only when four digits are in; with fewer, OK only restores the
					// button size. Setting the flag to 3 lets the check in ButtonBack's Update
					// reset it after the tween.
					GameObject lock_lightOn = GameObject.Find ("Lock");				
					lock_lightOn.transform.localPosition = new Vector3 (0, lock_lightOn.transform.localPosition.y, lock_lightOn.transform.localPosition.z);

					GameObject police = GameObject.Find ("BtPolice");
					police.transform.localPosition = new Vector3 (0, police.transform.localPosition.y, police.transform.localPosition.z);

					GameObject fire = GameObject.Find ("BtFire");
					fire.transform.localPosition = new Vector3 (0, fire.transform.localPosition.y, fire.transform.localPosition.z);

					GameObject ambu = GameObject.Find ("BtAmbulance");
					ambu.transform.localPosition = new Vector3 (0, ambu.transform.localPosition.y, ambu.transform.localPosition.z);

					// An empty stored string means no code has been saved yet, so this entry
					// becomes the code.
					string checkNumber = GetComponent<MemoryCard>().LoadStringData(Singleton<GlobalVar>.Instance.savePassLockKey);
					if (checkNumber.Length > 0) {										
						// Example: with "1234" saved, entering "1234" clears isLock and stops each
						// siren's clip at 0 along with its audio. Entering "5678" skips this block
						// and only closes the keypad.
						if (checkNumber == Singleton<GlobalVar>.Instance.savePassLockNum) {
							Singleton<GlobalVar>.Instance.isLock = false;

							police.GetComponent<MovieClip> ().Stop (0);
							police.GetComponent<AudioSource> ().Stop ();

							fire.GetComponent<MovieClip> ().Stop(0);
							fire.GetComponent<AudioSource> ().Stop ();
							
							ambu.GetComponent<MovieClip> ().Stop(0);
							ambu.GetComponent<AudioSource> ().Stop ();

						} 
					} else {
						// First code: it is saved exactly as typed and isProVer is set, so later
						// siren presses loop; the lock light's clip is stopped at 1.
						GetComponent<MemoryCard>().SaveStringData(Singleton<GlobalVar>.Instance.savePassLockKey, Singleton<GlobalVar>.Instance.savePassLockNum);										
						Singleton<GlobalVar>.Instance.isProVer = true;

						lock_lightOn.GetComponent<MovieClip>().Stop(1);
					}

					// Reset for every outcome, whether the code matched or not, so the next entry
					// counts from zero and the Show Lock display shows zero digits.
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
			// Leaving the button clears the press state and restores the size, even if the mouse
			// is still held down.
			mouseEvent = MouseEventListener.None;
			if (state == StateEvent.OUT) { 
				ActiveBy (); 
			}			
			transform.localScale = new Vector3 (curScaleX, curScaleY, 1);
		}
	}
	
	/// <summary>
	/// Lets other code overwrite the mouse state that GetMouseState reports.
	/// </summary>
	public void SetMouseEvent (MouseEventListener mEvent) {
		mouseEvent = mEvent;
	}
}
