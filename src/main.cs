using UnityEngine;

public class main : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
        Screen.SetResolution(480, 800, true);
    }
	
	// Update is called once per frame
	void Update () 
	{
	}
}
