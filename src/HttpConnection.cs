/*
 * Fetches a remote version file once at start, with the current clock time appended as a query
 * value so repeated requests use different URLs, then polls each Update until the download
 * finishes and logs its size and text.
 */
using UnityEngine;

public class HttpConnection : MonoBehaviour {
	
	private WWW www;

	private bool isFileVerDone = false;
	private string fileVersion = "http://www.game-updates.example/unity/get_berry/version.json";
	
	void Start() {
		string curTime = System.DateTime.Now.ToString("hh:mm:ss");
		www = new WWW(fileVersion + "?p=" + curTime);
	}
	
	void Update(){
		if(isFileVerDone) return;
		if(!string.IsNullOrEmpty(www.error)) {
			Debug.Log("error : " + www.error);
			return;
		}
		
		if(www.isDone == true) {
			Debug.Log("size : " + www.size);
			Debug.Log("version : " + www.text);
			isFileVerDone = true;
			www.Dispose(); // ★デストラクタ内で Dispose() 呼ぶので大丈夫だと思うけど怪しいので一応明示的に呼ぶ★
		}
	}
}
