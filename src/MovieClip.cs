/*
 * Plays a sprite animation on this object's SpriteRenderer in one of four modes held in mode: 0
 * forward, 1 a single frame, 2 backward, 3 forward then back. Play, Stop, Reverse and PingPong
 * pick the mode and start frame, and Start can pick one from autoPlay. Timing counts Update calls:
 * the current frame advances once counter reaches its delay entry, so delay needs an entry for
 * each sprite index reached.
 */
using UnityEngine;

public class MovieClip : MonoBehaviour {
	public enum AutoMode {No, Play, Reverse, PingPong};

	public AutoMode autoPlay;
	public bool autoLoop;
	
	public bool randomInitFrame;
	/// <summary>
	/// Frame index a looping forward play jumps back to after the last sprite.
	/// </summary>
	public int loopFrameBack;
	public Sprite[] bitmap;
	public int[] delay;
	
	private int frame;
	private int loopBack;
	private int counter;
	
	public bool completed = false;
	public bool activate = false;
	public bool selfDestroy = false;
	public bool isLastFrame = false;
	
	private int mode;
	/// <summary>
	/// Pending-draw flag: play and ping-pong write the sprite only when it is set, which happens on
	/// each frame change and on each mode call.
	/// </summary>
	private bool	render;
	private bool	repeat;
	private bool	pong;
	
	void Start () {
		if (autoPlay == AutoMode.Play) {
			activate = true;
			mode = 0;
			if (autoLoop) repeat = true;
			if (loopFrameBack > 0) loopBack = loopFrameBack;
		} else if (autoPlay == AutoMode.Reverse) {
			activate = true;
			mode = 2;
			frame = bitmap.Length-1;
			if (autoLoop) repeat = true;
		} else if (autoPlay == AutoMode.PingPong) {
			activate = true;
			mode = 3;
			pong = false;
			if (autoLoop) repeat = true;
			if (loopFrameBack > 0) loopBack = loopFrameBack;
		}
		
		// Runs after the mode setup, so it also overrides the last-frame start chosen for Reverse.
		if(randomInitFrame){
			frame = Random.Range(0, bitmap.Length);
		}
	}
	
	void Update () {
		if (activate) {
			switch (mode) {
				case 0: // play
					// Example with delay {3,3,3} and counter starting at 0: Play shows sprite 0 on
					// the first Update, the third Update moves to frame 1, and the fourth draws
					// it, so each sprite stays up three Updates.
					if (render) {
						if (frame > bitmap.Length-1) frame = bitmap.Length-1;
						gameObject.GetComponent<SpriteRenderer>().sprite = bitmap[frame];
						render = false;
					} 
					
					counter ++;
					if (counter >= delay[frame]) {
						frame ++;
						counter = 0;
						render = true;
					}
					
					
					// isLastFrame is true only for the Update on which the frame ran past the end.
					if (repeat) {
						if (frame > bitmap.Length-1) {
							frame = loopBack;
							isLastFrame = true;
						} else {
							isLastFrame = false;
						}
					} else {
						if (frame > bitmap.Length-1) {
							isLastFrame = true;
							frame = bitmap.Length-1;
							activate = false;
							completed = true;
							if(selfDestroy)	Destroy(gameObject);
						} else {
							isLastFrame = false;
						}
					}
					break;
					
				case 1: // stop
					if (render) {
						gameObject.GetComponent<SpriteRenderer>().sprite = bitmap[frame];
						render = false;
						completed = true;
						if(frame > bitmap.Length-1){
							isLastFrame = true;
						}else{
							isLastFrame = false;							
						}
					}
					activate = false;
					completed = true;
					break;
					
				case 2: // reverse
					
					if (frame < 0)
						frame = 0;
					
					// Unlike play, reverse writes the sprite on every Update.
					gameObject.GetComponent<SpriteRenderer>().sprite = bitmap[frame];
					
					counter ++;
					if (counter >= delay[frame]) {
						frame --;
						counter = 0;
					}
					
					if (repeat) {
						if (frame < 0) { 
							isLastFrame = true;
							frame = bitmap.Length-1;
						} else isLastFrame = false;
					} else {
						if (frame < 0) {
							isLastFrame = true;
							frame = 0;
							activate = false;
							completed = true;
							if(selfDestroy)	Destroy(gameObject);
						} else isLastFrame = false;
					}
					break;
					
					case 3:
						if(!pong){
							if(render) {
								if(frame > bitmap.Length-1) frame = bitmap.Length-1;
								gameObject.GetComponent<SpriteRenderer>().sprite = bitmap[frame];
								render = false;
							}
							counter ++;
							if(counter >= delay[frame]){
								frame ++;
								counter = 0;
								render = true;
							}
						
							// Turning reuses the last index, so the backward pass begins by
							// drawing that sprite again and it stays up for twice its delay.
							if(frame > bitmap.Length-1){
								frame = bitmap.Length-1;
								pong = true;
							}
						}else if(pong){
							if(render){
								if(frame<0) frame = 0;
								gameObject.GetComponent<SpriteRenderer>().sprite = bitmap[frame];
								render = false;
							}
							counter ++;
							if(counter >= delay[frame]){
								frame --;
								counter = 0;
								render = true;
							}
							if(frame<0){
								frame = 0;
								if(repeat){
									pong = false;
								}else{
									activate = false;
									completed = true;
									pong = false;
								}
							}
						}
						break;
			}
		}
	}
	
	public void Play(int frameNum=0,bool loop=false,int loopAtFrame=0){ 
		mode = 0;
		render = true;
		frame = frameNum;
		repeat = loop;
		completed = false;
		activate = true;
		isLastFrame = false;
		loopBack = loopAtFrame;
	}
	
	/// <summary>
	/// Shows frameNum once on the next Update, then deactivates and marks completed.
	/// </summary>
	public void Stop(int frameNum=0) {
		mode = 1;
		render = true;
		frame = frameNum;
		completed = false;
		activate = true;
		isLastFrame = false;
	}                                                        // stop
	
	public void Reverse(int frameNum=0,bool loop=false) { 
		mode = 2;	// reverse
		render = true;
		frame = frameNum;
		repeat = loop;
		completed = false;
		activate = true;
		isLastFrame = false;
	}
	
	public void PingPong(int frameNum=0,bool loop=false) { 
		mode = 3;	// ping pong
		render = true;
		frame = frameNum;
		repeat = loop;
		completed = false;
		activate = true;
		isLastFrame = false;
		pong = false;
	}

	public int CurrentFrame() {
		return frame;
	}
	
	public int LastFrame() {
		return delay.Length-1;
	}
	
	/// <summary>
	/// True forces the current sprite to be drawn on the next play, stop or ping-pong Update; false
	/// drops a pending draw.
	/// </summary>
	public void Visible(bool visibility) {
		render = visibility;
	}
	
	public bool GetCompleted(){
		return completed;
	}
	
	public void SetCompleted(bool complete){
		completed = complete;
	}
}
