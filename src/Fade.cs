/*
 * Animates the alpha of the SpriteRenderer by ratioAlpha each frame while activate is true and
 * completed is false. FadeIn and FadeOut stop at maxAlpha or minAlpha and set completed. Wait
 * counts up to maxAlpha without changing the colour, and PingPong bounces between the bounds
 * without ever completing. Init sets the starting alpha and clears completed. Other scripts poll
 * GetCompleted and can end an animation with AnimateEnd.
 */
using UnityEngine;

public class Fade : MonoBehaviour 
{
	public enum FadeEventListener{None = 0, FadeIn, FadeOut, Wait, PingPong}

	public FadeEventListener fadeEvent;
	
	public float maxAlpha = 1;
	public float minAlpha;
	/// <summary>
	/// Step per frame: with 0.05, fading from 0 to 1 takes about 20 frames.
	/// </summary>
	public float ratioAlpha = 0.05f;
	
	private float maxWait;
	private float cAlpha;
	private float cWait;
	public bool activate;
	private bool completed;
	
	public bool _debug = false;
	private int pingPong;
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Process();
	}
	
	void Process()
	{
		if (activate == true && completed == false)
		{
			if (fadeEvent == FadeEventListener.FadeIn || fadeEvent == FadeEventListener.FadeOut)
				ChangeAlpha();
			else if (fadeEvent == FadeEventListener.Wait)
				ChangeWait();
			else if (fadeEvent == FadeEventListener.PingPong)
				ChangePingPong();
		}
	}
	
	public void Init()
	{
		if (fadeEvent == FadeEventListener.FadeIn)
			cAlpha = minAlpha;
		
		if (fadeEvent == FadeEventListener.FadeOut)
			cAlpha = maxAlpha;
		
		// Wait reuses maxAlpha as its length, so maxAlpha 1 with ratio 0.05 waits about 20 frames.
		maxWait = maxAlpha;

		cWait = 0;
		// Only FadeIn and FadeOut set cAlpha above; other modes write whatever cAlpha already
		// holds.
		if (fadeEvent != FadeEventListener.None)
			GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, cAlpha);
		
		completed = false;
	}
	
	private void ChangeAlpha()
	{
		if (fadeEvent == FadeEventListener.FadeIn)
		{
			cAlpha += ratioAlpha;
			// Overshoot is clamped, so the last step lands exactly on maxAlpha.
			if (cAlpha > maxAlpha)
			{
				cAlpha = maxAlpha;
				completed = true;
				if (_debug == true) Debug.Log("Completed fadeIn");
			}
		}
		
		if (fadeEvent == FadeEventListener.FadeOut)
		{
			cAlpha -= ratioAlpha;
			if (cAlpha < minAlpha)
			{
				cAlpha = minAlpha;
				completed = true;		
			}
		}
		
		GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, cAlpha);
		if (_debug == true) Debug.Log("fadeEvent :" + fadeEvent + " cAlpha :" + cAlpha);
	}
	
	public void AnimateEnd(float alpha)
	{
		// Stops the animation and applies the given alpha immediately; Process does nothing
		// further until activate is set again.
		completed = true;
		activate = false;
		cAlpha = alpha;
		GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, cAlpha);
	}
	
	private void ChangeWait()
	{
		if (fadeEvent == FadeEventListener.Wait)
		{
			cWait += ratioAlpha;
			if (cWait > maxWait)
			{
				cWait = maxWait;
				completed = true;				
				if (_debug == true) Debug.Log("Completed Wait");
			}
		}
	}
	
	private void ChangePingPong()
	{
		// Both phases can run in one call: when rising passes maxAlpha, pingPong becomes 1 and the
		// same call subtracts ratioAlpha, so the top shown value is maxAlpha minus one step.
		if (pingPong == 0)
		{
			cAlpha += ratioAlpha;
			if (cAlpha > maxAlpha)
			{
				cAlpha = maxAlpha;
				pingPong = 1;
			}
		}
		
		if (pingPong == 1)
		{
			cAlpha -= ratioAlpha;
			if (cAlpha < minAlpha)
			{
				cAlpha = minAlpha;
				pingPong = 0;
			}
		}
		
		GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, cAlpha);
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
