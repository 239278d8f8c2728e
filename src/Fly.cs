/*
 * Moves a GameObject along its local x and y within plus or minus hRange and vRange of a start
 * point. Init, run from Start, or Reset fixes that point and the bounds. Then, while activate is
 * set, each Update steps each enabled axis. An axis reverses at a bound when it loops and stops
 * for good when it does not.
 */
using UnityEngine;

public class Fly : MonoBehaviour {
	public float vRange = 2f;
	public float hRange = 2f;
	
	public bool	vFloat;
	public bool	hFloat;
	
	private float vMin;
	private float vMax;
	private float hMin;
	private float hMax;
	private bool dirX;
	private bool dirY;
	private float curX;
	private float curY;
	private float initX;
	private float initY;
	/// <summary>
	/// Distance added per Update call, not scaled by frame time, so the speed on screen depends on
	/// frame rate.
	/// </summary>
	public float vSpeed;
	public float hSpeed;
	public bool	hLoop;
	public bool	vLoop;
	/// <summary>
	/// One-shot request: the next active Update makes both axes head toward their minimum, then
	/// clears it.
	/// </summary>
	public bool aternateDirection;
	
	public bool activate;
	
	private bool vCompleted;
	private bool hCompleted;
	
	void Start() {
		Init();
	}
	
	void Update() {
		Process();
	}
	
	public void Init(){
		initX = gameObject.transform.localPosition.x;
		initY = gameObject.transform.localPosition.y;
		
		curX = initX;
		curY = initY;
		
		// Bounds are symmetric around the start, e.g. initX 1 and hRange 2 give hMin -1 and hMax
		// 3.
		hMin = initX - hRange;
		hMax = initX + hRange;
		vMin = initY - vRange;
		vMax = initY + vRange;
	}
	
	public void Reset(float setX=0.0f,float setY=0.0f){
		initX = setX;
		initY = setY;
		
		curX = initX;
		curY = initY;

		hMin = initX - hRange;
		hMax = initX + hRange;
		vMin = initY - vRange;
		vMax = initY + vRange;

		vCompleted = false;
		hCompleted = false;
	}
	
	private void Process(){
		if (activate) {
			if(aternateDirection){
				dirX = true;
				dirY = true;
				aternateDirection = false;
			}
			if(!vCompleted) vFly();
			if(!hCompleted) hFly();
		}
	}
	
	private void vFly(){
		if(vFloat){
			if(dirY==false){
				curY += vSpeed;
				if(curY > vMax){
					curY = vMax;
					if(vLoop){
						dirY = true;
					}else{
						vCompleted = true;
					}
				}
			}else{
				curY -= vSpeed;
				if(curY < vMin){
					curY = vMin;
					if(vLoop){
						dirY = false;
					}else{
						vCompleted = true;
					}
				}
			}
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,curY,gameObject.transform.localPosition.z);
		}
	}
	
	private void hFly(){
		if(hFloat){
			if(dirX==false){
				curX += hSpeed;
				if(curX > hMax){
					curX = hMax;
					if(hLoop){
						dirX = true;
					}else{
						hCompleted = true;
					}
				}
			}else{
				curX -= hSpeed;
				if(curX < hMin){
					curX = hMin;
					if(hLoop){
						dirX = false;
					}else{
						hCompleted = true;
					}
				}
			}
			gameObject.transform.localPosition = new Vector3(curX,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z);
		}
	}
}
