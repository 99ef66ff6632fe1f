/*
 * Shows a menu of six analysis parts and sends the user to the scene of the chosen part, or back
 * to test selection after a yes/no prompt. Start fills the six button captions from pubvar. OnGUI
 * redraws the whole screen on every GUI pass, in a fixed layout scaled by pubvar.scale around
 * pubvar.pivotPoint. Each button records its number in pubvar.anaSelectItem, but only parts whose
 * pubvar.toggleTxt flag is set load their scene (anaT1 to anaT6). The back button only raises
 * pubvar.MyYNdiag, and the scene change waits for pubvar.MyYesBtn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AnaSelCode : MonoBehaviour {
	private pubvar shared = new pubvar();
	/// <summary>
	/// Seven slots let parts be indexed 1 to 6 directly; slot 0 stays empty and is never drawn.
	/// </summary>
	private String[] myTxt = new String[] {String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty};
	
	public Texture2D specIcon;
	public Texture2D p2Texture;
	public Texture2D t1Icon;
	public Texture2D t2Icon;
	public Texture2D t3Icon;
	private GUIStyle guiStyle = new GUIStyle();
	public GUISkin testGUIskin;
	private GUIStyle guiStyle2 = new GUIStyle();
	
	void Start() {
		pubvar.myScreenW = Screen.width;
		// The width is stored just before AdjScale is called on the shared instance; OnGUI reads
		// pubvar.scale and pubvar.pivotPoint on every pass.
		shared.AdjScale();
		
		pubvar.anaSelectItem = 0;	//按下去依需要初設
		pubvar.MyYNdiag = false;
		// Parts whose toggle is off get the caption StrTable[169] instead of their title, so slots
		// 1 to 6 all hold text before the first OnGUI.
		for(int i=1; i<=6; i++) {
			if(pubvar.toggleTxt[i]) {
				myTxt[i] = pubvar.testTitles[i];
			} else {
				myTxt[i] = pubvar.StrTable[169];
			}
		}
	}
	
	void OnApplicationQuit() {
		// Cancels quit requests while this screen is active, so the user leaves through the
		// buttons below.
		Application.CancelQuit();
	}
	
	void Update() { 
		
	}
	
	void Awake() {
		
	}
	
	void OnGUI() {
		// Scaling is applied first so every Rect below can use fixed layout coordinates within
		// baseW by baseH.
		GUIUtility.ScaleAroundPivot(pubvar.scale,pubvar.pivotPoint);
		GUI.skin = testGUIskin; //設定默認的控件皮膚, 而不需要給每一個元件逐次設定  
		// 畫背景
		GUI.DrawTexture(new Rect(0,0,pubvar.baseW,pubvar.baseH), p2Texture);

		// 畫左上角小圖示
		GUI.DrawTexture(new Rect(910, 70, 60, 60), specIcon);
		// 顯示載入的作者, 測驗版本
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 28;
		guiStyle.wordWrap = false;
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label(new Rect(250,50,600,100), pubvar.myTitle + pubvar.StrTable[57] + "\n" + pubvar.myTitle2, guiStyle);	
		
		//Title
		guiStyle.fontSize = 36;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0, 155, pubvar.baseW, 45), pubvar.StrTable[44], guiStyle);
		
		//五種基本選項式測試按鈕
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		guiStyle2.alignment = TextAnchor.MiddleLeft;
		// This is captured on each pass before any button changes the skin, which is why the
		// colour is restored near the end of OnGUI; otherwise the next pass would capture grey as
		// the original.
		Color backupColor = GUI.skin.button.normal.textColor;
		
		if(pubvar.toggleTxt[1]) {
			GUI.skin.button.normal.textColor = backupColor;
		} else {
			GUI.skin.button.normal.textColor = Color.gray;
		}
		// x = baseW/4 and width = baseW/2 centre the button; with a baseW of 1024 it spans 256 to
		// 768. Later rows step down by 60 from y 200.
		if(GUI.Button(new Rect(pubvar.baseW/4, 200, pubvar.baseW/2, 50), new GUIContent(myTxt[1], t1Icon))){
			// The selection is recorded even for a greyed part; only the scene load is gated by
			// the toggle, so a greyed button stays clickable but goes nowhere.
			pubvar.anaSelectItem = 1;
			if(pubvar.toggleTxt[1]) {
				Application.LoadLevel("anaT1");
			}
		}
		
		if(pubvar.toggleTxt[2]) {
			GUI.skin.button.normal.textColor = backupColor;
		} else {
			GUI.skin.button.normal.textColor = Color.gray;
		}
		if(GUI.Button(new Rect(pubvar.baseW/4, 260, pubvar.baseW/2, 50), new GUIContent(myTxt[2], t2Icon))){
			pubvar.anaSelectItem = 2;
			if(pubvar.toggleTxt[2]) {
				Application.LoadLevel("anaT2");
			}
		}
		if(pubvar.toggleTxt[3]) {
			GUI.skin.button.normal.textColor = backupColor;
		} else {
			GUI.skin.button.normal.textColor = Color.gray;
		}
		if(GUI.Button(new Rect(pubvar.baseW/4, 320, pubvar.baseW/2, 50), new GUIContent(myTxt[3], t3Icon))){
			pubvar.anaSelectItem = 3;
			if(pubvar.toggleTxt[3]) {
				Application.LoadLevel("anaT3");
			}
		}
		
		if(pubvar.toggleTxt[4]) {
			GUI.skin.button.normal.textColor = backupColor;
		} else {
			GUI.skin.button.normal.textColor = Color.gray;
		}
		if(GUI.Button(new Rect(pubvar.baseW/4, 380, pubvar.baseW/2, 50), new GUIContent(myTxt[4], t3Icon))){
			pubvar.anaSelectItem = 4;
			if(pubvar.toggleTxt[4]) {
				Application.LoadLevel("anaT4");
			}
		}
		
		if(pubvar.toggleTxt[5]) {
			GUI.skin.button.normal.textColor = backupColor;
		} else {
			GUI.skin.button.normal.textColor = Color.gray;
		}
		if(GUI.Button(new Rect(pubvar.baseW/4, 440, pubvar.baseW/2, 50), new GUIContent(myTxt[5], t3Icon))){
			pubvar.anaSelectItem = 5;
			if(pubvar.toggleTxt[5]) {
				Application.LoadLevel("anaT5");
			}
		}
		
		if(pubvar.toggleTxt[6]) {
			GUI.skin.button.normal.textColor = backupColor;
		} else {
			GUI.skin.button.normal.textColor = Color.gray;
		}
		if(GUI.Button(new Rect(pubvar.baseW/4, 500, pubvar.baseW/2, 50), new GUIContent(myTxt[6], t3Icon))){
			pubvar.anaSelectItem = 6;
			if(pubvar.toggleTxt[6]) {
				Application.LoadLevel("anaT6");
			}
		}
		
		GUI.skin.button.normal.textColor = backupColor;	//設回成原始的色彩
		guiStyle2.alignment = TextAnchor.MiddleCenter;
		// Alignment is switched back to centred because guiStyle2 was set to left for the six part
		// buttons.
		if(GUI.Button(new Rect(412, 625, 200, 50), pubvar.StrTable[0], guiStyle2)){
			pubvar.MyYNdiag = true;
		}
		
		// The prompt is drawn on every OnGUI pass while the flag stays set, with StrTable[168] as
		// its text.
		if(pubvar.MyYNdiag) {
			pubvar.myMsg = pubvar.StrTable[168];
			shared.myDrawYNWin();
		}
		
		if(pubvar.MyYesBtn) {
			// The flag is reset before loading so it does not fire again in the next scene that
			// reads it.
			pubvar.MyYesBtn = false;
			Application.LoadLevel("selecttestScene");
		}
		
		pubvar.LowTitle2(guiStyle);
	}
}
