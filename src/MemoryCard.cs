/*
 * Wraps Unity PlayerPrefs to store and read strings, floats and ints by key. Each save calls
 * PlayerPrefs.Save right after setting the value, and each load returns an empty string or 0 when
 * the key is absent.
 */
using UnityEngine;

public class MemoryCard : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Deletes every PlayerPrefs key, not only the ones written through this class.
	/// </summary>
	public void RemoveAllSaved(){
		PlayerPrefs.DeleteAll();
	}
	
	public string LoadStringData(string id){
		string saveData = string.Empty;
		if(PlayerPrefs.HasKey(id)){
			saveData = PlayerPrefs.GetString(id);
		}
		return saveData;
	}
	
	public void SaveStringData(string id,string data){
		PlayerPrefs.SetString(id,data);
		PlayerPrefs.Save();
	}
	
	public float LoadFloatData(string id){
		float saveData = 0f;
		if(PlayerPrefs.HasKey(id)) saveData = PlayerPrefs.GetFloat(id);
		return saveData;
	}
	
	public void SaveFloatData(string id,float data){
		PlayerPrefs.SetFloat(id,data);
		PlayerPrefs.Save();
	}
	
	public int LoadIntData(string id){
		int	saveData = 0;
		if(PlayerPrefs.HasKey(id)){
			saveData = PlayerPrefs.GetInt(id);
		}
		return saveData;
	}
	
	public void SaveIntData(string id,int data){
		PlayerPrefs.SetInt(id,data);
		PlayerPrefs.Save();
	}
}
