using UnityEngine;

public class GlobalVar : Singleton<GlobalVar> {
	
	public bool isProVer;
	public bool isLock;
	public string savePassLockNum = string.Empty;
	public string savePassLockKey = "SA2014PK";
	public int inputNum;
	public int btFlagEnable;
	
	protected GlobalVar () {}	// guarantee this will be always a singleton only - can't use the constructor!
}
