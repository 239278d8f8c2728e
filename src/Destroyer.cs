/*
 * Destroys its own GameObject once activate is set and an enabled condition is met. The conditions
 * are: local x above moreX, local y above moreY, or a per-frame lifeTime countdown reaching zero.
 * On destruction it clears activate and its condition flag and sets completed. If an object named
 * NameObj exists at start, moreX is replaced by that object's x plus 700. Enabling byT turns off
 * byX and byY.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour 
{
	/// <summary>
	/// Counted in frames: it drops by one each Update while active, so 100 destroys the object on
	/// the 100th active frame.
	/// </summary>
	public int lifeTime = 100;
	public bool byX;
	public float moreX;
	public bool byY;
	public float moreY;
	public bool byT;
	public bool activate;
	public bool completed;
	private GameObject relateObj;
	public string NameObj;
	
	void Start()
	{
		completed = false;
		relateObj = GameObject.Find(NameObj);
		// For example, a related object at x 50 gives moreX 750, overriding any inspector value.
		if (relateObj)
			moreX = relateObj.transform.localPosition.x + 700;
		
		if (byT == true)
		{
			byX = false;
			byY = false;
		}
	}

	void Update () 
	{
		Process();
	}
	
	void Process()
	{
		if (activate == true && byX == true)
		{
			if (this.gameObject == null)
				return;

			if (this.gameObject.transform.localPosition.x > moreX)
			{
				// Destroy takes effect at the end of the frame, so the flag writes after it still
				// run.
				Destroy(this.gameObject);
				byX = false;
				completed = true;
				activate = false;
			}
		}
		
		if (activate == true && byY == true)
		{
			if (this.gameObject == null)
				return;

			if (this.gameObject.transform.localPosition.y > moreY)
			{
				Destroy(this.gameObject);
				byY = false;
				completed = true;
				activate = false;
			}
		}
		
		if (activate == true && byT == true)
		{
			lifeTime--;
			if (lifeTime <= 0)
			{
				Destroy(this.gameObject);
				byT = false;
				completed = true;
				activate = false;
			}
		}
	}
}
