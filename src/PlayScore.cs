/*
 * Shows an integer score with nine digit objects found by name, each a MovieClip whose shown frame
 * is its digit. updateScore adds to the score, capped at limitScore. With dispMode 0 the digits
 * update at once; with dispMode 1, Update counts the shown value up by one every maxScoreRun
 * Updates until it reaches the new total.
 */
using UnityEngine;

public class PlayScore : MonoBehaviour {
	public enum ContentAlignment { CENTER, FROM_LEFT, FROM_RIGHT };
	
	private int		scoreNum = 0;
	private int		scoreRun = 0;
	private int		scoreMax = 0;
	
	public int dispMode = 0;
	public int maxScoreRun = 2;
	
	private GameObject[] objScore = new GameObject[9];
	private GameObject[] objComma = new GameObject[2];
	
	private int curScoreRun = 0;
	private int limitScore = 999999999;
	
	public ContentAlignment align = ContentAlignment.CENTER;
	
    public string prefixName = string.Empty;
	
	void Start () {
		for(int i=0; i<objScore.Length; i++) {
			// Slot i gets prefixName plus 8 minus i, so slot 0 is prefixName8 and slot 8 is
			// prefixName0.
			objScore[i] = GameObject.Find(prefixName + (objScore.Length-(i+1)));
			objScore[i].SetActive(false);
		}
	     
		updateUI(scoreNum);
	}
	
	void Update () {
		if(dispMode == 1){
			if(scoreRun < scoreMax){
				curScoreRun += 1; 
				
				if(curScoreRun == maxScoreRun){
					curScoreRun = 0;
					scoreRun += 1;
					updateUI(scoreRun);
				}
			}
		}
	}
	
	public int GetScore() {
		return scoreNum;
	}

	public void SetScore(int newScore) {
		scoreNum = newScore;
		updateUI(scoreNum);
	}

	// スコアを追加し、表示を更新する
	public void updateScore(int plusScore) {
		if(scoreNum + plusScore <= limitScore){
			scoreNum += plusScore;
		}else{
			scoreNum = limitScore;
		}
		
		scoreMax = scoreNum;
		curScoreRun = 0;
		
		if(dispMode == 0) updateUI(scoreNum);
	}
	
	private void updateUI(int newScore){
		// スコアを文字に変換
		string score = newScore.ToString();
     
		// 文字列をループして下の桁から上の桁へ順番に見て
		// スコア用のムービークリップを 0～9 フレーム移動する
		string getNum = string.Empty;
		for(int i=0; i<objScore.Length; i++) {
			if(i < score.Length) getNum = score.Substring(i,1);
			// Digits fill the rightmost slots: score 42 has length 2, so slots 7 and 8 show 4 and
			// 2 and slots 0 to 6 are hidden.
			int ix = objScore.Length-score.Length+i;
			if(i < objScore.Length-score.Length && objScore[i] != null) objScore[i].SetActive(false);
			if(ix < objScore.Length && objScore[ix] != null){
				objScore[ix].SetActive(true);
				int iValue;
				int.TryParse(getNum,out iValue);
				objScore[ix].GetComponent<MovieClip>().Stop(iValue);
			}
		}
		
		switch (align) {
			case ContentAlignment.CENTER:
				// Integer division: a five-digit score shifts x by 0.5 times 2, i.e. 1.
				transform.localPosition = new Vector3(0.5f * (score.Length/2),transform.localPosition.y,transform.localPosition.z);
				break;
			case ContentAlignment.FROM_LEFT:
				transform.localPosition = new Vector3(0.5f * (score.Length-1),transform.localPosition.y,transform.localPosition.z);
				break;
			case ContentAlignment.FROM_RIGHT :
				transform.localPosition = new Vector3(0,transform.localPosition.y,transform.localPosition.z);
				break;
		}
		
	}
}
