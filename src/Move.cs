/*
 * Moves a GameObject in a straight line from a start point to an end point in local space, with a
 * per-Update speed that grows by accel each step. Start captures the base speed and accel; Init
 * restores them and the position, and has UpdateDirection pick a direction from the signs of the
 * end-minus-start offsets. Each Update while activate is set advances the point and clamps it at
 * the end, then either stops or, with loop, restarts from the start.
 */
using UnityEngine;

public class Move : MonoBehaviour {
	/// <summary>
	/// Names read as from-to, with U the larger y: U_D lowers y, DL_UR raises both x and y.
	/// </summary>
	private enum DirectionEventListener { None, U_D, D_U, L_R, R_L, UR_DL, UL_DR, DR_UL, DL_UR }	// 移動方向
	private DirectionEventListener directionEvent;

	public int Element;
	
	/// <summary>
	/// When set, Start takes the object's current position as the first start and keeps the
	/// configured start in retStartX/Y for later loops.
	/// </summary>
	public bool firstCurrent;
	private float retStartX;
	private float retStartY;
	public float startX;
	public float startY;
	public float endX;
	public float endY;
	
	private float curX;
	private float curY;
	private float ratioX;
	private float ratioY;
	private float diffX;
	private float diffY;
	
	public float speed;
	public float accel;
	
	private float speedInit;
	private float accelInit;
	
	public bool activate = false;
	
	private bool completed = false;
	private bool completeX = false;
	private bool completeY = false;
	public bool loop = false;
	
	public bool	_debug = false;
    
	void Start () {
		if(firstCurrent){
			retStartX = startX;
			retStartY = startY;
			startX = gameObject.transform.localPosition.x;
			startY = gameObject.transform.localPosition.y;
		}
		
		speedInit = speed;
		accelInit = accel;
		Init();
	}

	void Update () {
		Process();
	}
	
	public void Init(){
		UpdateCurrentPosition();
		speed = speedInit;
		accel = accelInit;
		
		UpdateDirection();
	}
	
	public void UpdateCurrentPosition(){
		curX = startX;
		curY = startY;
	}
	
	/// <summary>
	/// The conditions are mutually exclusive, so at most one branch sets directionEvent. For
	/// diagonals the longer axis gets ratio 1 and the shorter its share: start (0,0) to end (4,2)
	/// gives ratioX 1 and ratioY 0.5, so both axes reach the end on the same step.
	/// </summary>
	public void UpdateDirection(){		
		if(startX == endX && startY == endY) 		directionEvent = DirectionEventListener.None;
		
		if(startX <  endX && startY == endY) 		directionEvent = DirectionEventListener.L_R;
		
		if(startX >  endX && startY == endY) 		directionEvent = DirectionEventListener.R_L;
		
		if(startX == endX && startY >  endY) 		directionEvent = DirectionEventListener.U_D;
		
		if(startX == endX && startY <  endY)		directionEvent = DirectionEventListener.D_U;
		
		if(startX <  endX && startY <  endY){
			directionEvent = DirectionEventListener.DL_UR;
			diffX = endX - startX;
			diffY = endY - startY;
			if(diffX > diffY){
				ratioX = 1.0f;
				ratioY = diffY / diffX;
			}
			if(diffX < diffY){
				ratioX = diffX / diffY;
				ratioY = 1.0f;
			}
			if(diffX == diffY){
				ratioX = 1.0f;
				ratioY = 1.0f;
			}
		}
		
		if(startX <  endX && startY >  endY){
			directionEvent = DirectionEventListener.UL_DR;
			diffX = endX - startX;
			diffY = startY - endY;
			if(diffX > diffY){
				ratioX = 1.0f;
				ratioY = diffY / diffX;
			}
			if(diffX < diffY){
				ratioX = diffX / diffY;
				ratioY = 1.0f;
			}
			if(diffX == diffY){
				ratioX = 1.0f;
				ratioY = 1.0f;
			}
		}
		
		if(startX >  endX && startY >  endY){
			directionEvent = DirectionEventListener.UR_DL;
			diffX = startX - endX;
			diffY = startY - endY;
			if(diffX > diffY){
				ratioX = 1.0f;
				ratioY = diffY / diffX;
			}
			if(diffX < diffY){
				ratioX = diffX / diffY;
				ratioY = 1.0f;
			}
			if(diffX == diffY){
				ratioX = 1.0f;
				ratioY = 1.0f;
			}	
		}
		
		if(startX >  endX && startY <  endY){
			directionEvent = DirectionEventListener.DR_UL;
			diffX = startX - endX;
			diffY = endY - startY;
			if(diffX > diffY){
				ratioX = 1.0f;
				ratioY = diffY / diffX;
			}
			if(diffX < diffY){
				ratioX = diffX / diffY;
				ratioY = 1.0f;
			}
			if(diffX == diffY){
				ratioX = 1.0f;
				ratioY = 1.0f;
			}
		}
	
		completed = false;
		completeX = false;
		completeY = false;
		
		
	}
	
	private void Process(){
		if(activate){
			// A negative accel that brings speed to zero or below halts the motion until Init
			// restores the base speed.
			if(speed > 0.0f){
				if(!completed) UpdatePosition();
			}
		}
	}
	
	private void UpdatePosition(){
		// Acceleration is applied before moving, so speed 0.1 with accel 0.01 moves 0.11 on the
		// first step.
		speed += accel;
		switch (directionEvent) {
			case DirectionEventListener.L_R:
				curX += speed;
				if(curX > endX){
					curX = endX;
					completed = true;
				}
				break;
				
			case DirectionEventListener.R_L:
				curX -= speed;
				if(curX < endX){
					curX = endX;
					completed = true;
				}
				break;		
			
			case DirectionEventListener.U_D:
				curY -= speed;
				if(curY < endY){
					curY = endY;
					completed = true;
				}
				break;
			
			case DirectionEventListener.D_U:
				curY += speed;
				if(curY > endY){
					curY = endY;
					completed = true;
				}
				break;		

			// Each axis clamps at its end on its own; completed is set only once both have
			// clamped.
			case DirectionEventListener.UR_DL:
				curX -= speed * ratioX;
				curY -= speed * ratioY;
				
				if(curX < endX){ curX = endX; completeX = true; }
				if(curY < endY){ curY = endY; completeY = true; }
				if(completeX && completeY){ completeX = false; completeY = false; completed = true; }
				
				break;
			
			case DirectionEventListener.UL_DR:
				curX += speed * ratioX;
				curY -= speed * ratioY;
				
				if(curX > endX){ curX = endX; completeX = true; }
				if(curY < endY){ curY = endY; completeY = true; }
				if(completeX && completeY){ completeX = false; completeY = false; completed = true; }
				
				break;		
				
			case DirectionEventListener.DR_UL:
				curX -= speed * ratioX;
				curY += speed * ratioY;
				
				if(curX < endX){ curX = endX; completeX = true; }
				if(curY > endY){ curY = endY; completeY = true; }
				if(completeX && completeY){ completeX = false; completeY = false; completed = true; }
				
				break;
			
			case DirectionEventListener.DL_UR:
				curX += speed * ratioX;
				curY += speed * ratioY;
				
				if(curX > endX){ curX = endX; completeX = true; }
				if(curY > endY){ curY = endY; completeY = true; }
				if(completeX && completeY){ completeX = false; completeY = false; completed = true; }
				
				break;	
				
			// With start equal to end nothing moves and completed is never set, so the position is
			// rewritten to the start every Update.
			case DirectionEventListener.None:
				
				break;
		}
		gameObject.transform.localPosition = new Vector3(curX,curY,gameObject.transform.localPosition.z);
		
		// A loop restarts at the start rather than reversing, first restoring the configured start
		// when firstCurrent replaced it.
		if(loop && completed){
			if(firstCurrent){
				startX = retStartX;
				startY = retStartY;
			}
			Init();
			completed = false;
			activate = true;
		}
		if(!loop && completed) activate = false;
	}
	
	public bool GetCompleted(){
		return completed;
	}
	
	/// <summary>
	/// Changes only the flag; a non-looping run has already cleared activate, so clearing completed
	/// alone does not resume motion.
	/// </summary>
	public void SetCompleted(bool complete){
		completed = complete;
	}
}
