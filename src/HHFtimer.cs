/*
 * Counts pubvar.timeRemaining down by frame time in Update while it is positive, and formats a
 * number of seconds as minutes and seconds for display.
 */
using UnityEngine;

public class HHFtimer : MonoBehaviour {
		
	void Start() {
		
	}
	
	void Update() {
	// 此處Time.deltaTime回傳值為前後兩次Update的時間差
		if(pubvar.timeRemaining > 0){
			pubvar.timeRemaining -= Time.deltaTime;
		}
	}
	//=========================================================
	public bool TestXOver() {
		// Also returns true when the last frame pushed the value below zero.
		if(pubvar.timeRemaining <= 0){
			return true;
		} else{
			return false;
		}	
	}

	public string timeStr(float timenum) {
		// Both parts are truncated, so 125.7 gives 2 and 5, shown as "02:05"; minutes above 99
		// show all their digits.
		int minutes  = (int)(timenum/  60);
		int seconds  = (int)(timenum%  60);
		return minutes.ToString("00") + ":" + seconds.ToString("00");	//只顯示分秒.
	}
}
