using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	
	private static T instance;
	
	// The one T, made on first use as a component of a new GameObject.
	public static T Instance {
		get {
			if (!instance) {
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
