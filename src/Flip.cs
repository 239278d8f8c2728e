/*
 * Grows or shrinks one axis of localScale between 0.01 and 1 by ratioScale each frame while
 * activate is true. Init sets the start value for the chosen direction. ChangeScale clamps at the
 * far bound and sets completed. Init does not clear completed, so a restart also needs
 * SetCompleted(false).
 */
using UnityEngine;

public class Flip : MonoBehaviour 
{
	public enum FlipEventListener{None = 0, Vertical, Horizontal}
	public enum FromEventListener{Min = 0, Max}
	
	public FlipEventListener flipEvent;
	public FromEventListener fromEvent;
	
	/// <summary>
	/// The lower bound stops the axis at 0.01 rather than 0.
	/// </summary>
	private float minScale = 0.01f;
	private float maxScale = 1f;
	public float ratioScale = 0.05f;
	private float xScale;
	private float yScale;
	private float cScale;
	public bool activate;
	private bool completed;
	
	void Start()
	{
		Init();
	}
	
	void Update()
	{
		Process();
	}
	
	public void Init()
	{
		if (fromEvent == FromEventListener.Min)
			cScale = minScale;

		if (fromEvent == FromEventListener.Max)
			cScale = maxScale;
		
		// With None, Init sets no scale and Process never runs.
		if (flipEvent == FlipEventListener.Horizontal)
			this.transform.localScale = new Vector3(cScale, this.transform.localScale.y, this.transform.localScale.z);
		
		if (flipEvent == FlipEventListener.Vertical)
			this.transform.localScale = new Vector3(this.transform.localScale.x, cScale, this.transform.localScale.z);
	}
	
	private void Process()
	{
		if (activate == true && completed == false && flipEvent != FlipEventListener.None)
			ChangeScale();
	}
	
	private void ChangeScale()
	{
		if (fromEvent == FromEventListener.Min)
		{
			// For example, from 0.01 with ratio 0.05, the 20th frame reaches 1.01, which is
			// clamped to 1 and marks completion.
			cScale += ratioScale;
			if (cScale > maxScale)
			{
				cScale = maxScale;
				completed = true;
			}
		}
		
		if (fromEvent == FromEventListener.Max)
		{
			cScale -= ratioScale;
			if (cScale < minScale)
			{
				cScale = minScale;
				completed = true;		
			}
		}
		
		// Only the chosen axis is replaced; the other two are copied from the current scale.
		if (flipEvent == FlipEventListener.Horizontal)
			this.transform.localScale = new Vector3(cScale, this.transform.localScale.y, this.transform.localScale.z);
		
		if (flipEvent == FlipEventListener.Vertical)
			this.transform.localScale = new Vector3(this.transform.localScale.x, cScale, this.transform.localScale.z);
	}
	
	public bool GetCompleted()
	{
		return completed;
	}
	
	public void SetCompleted(bool complete)
	{
		completed = complete;
	}
}
