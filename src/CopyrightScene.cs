using System;
using UnityEngine;

public class CopyrightScene : MonoBehaviour {
	private pubvar shared = new pubvar();
	private string myMsg3;
	
	public Texture2D gladTexture;	// Logo
	public Texture2D PVQCTexture;	// PVQC Logo
	public Texture2D specIcon;
	public Texture2D p2Texture;
	public Texture2D QRpub;
	public Texture2D QRWeChat;
	private GUIStyle guiStyle = new GUIStyle();
	public GUISkin testGUIskin;
	private GUIStyle guiStyle2 = new GUIStyle();
	
	void Start() {
		shared.AdjScale();
		myMsg3 = String.Empty;
		pubvar.myMsg = pubvar.myTitle + pubvar.StrTable[57] + "\n" + pubvar.myTitle2;
		pubvar.myMsg += "\nhttp://www.northwind-assess.example\nNWA WeChat ID:NWA-Service";
		pubvar.myMsg += "\nEmail: service@northwind-assess.example";
		myMsg3 = "Copyright © 2013~" + pubvar.VerStr.Substring(8, 4) + " All rights reserved.\n";
		myMsg3 += pubvar.myCmpNm + "(Northwind Assessment Services) Inc.\n" + pubvar.VerStr;
	}

	void OnApplicationQuit() {
		// Quitting is blocked only while logged in, so a logged-out user can close the
		// application.
		if(pubvar.LoginSuccessFlag == 1)
			Application.CancelQuit();
	}
	
	void Update() { 
	}
	
	void Awake() {
	}
	
	void OnGUI() {
		GUIUtility.ScaleAroundPivot(pubvar.scale,pubvar.pivotPoint);
		GUI.skin = testGUIskin; //設定默認的控件皮膚, 而不需要給每一個元件逐次設定 
		// 畫背景
		GUI.DrawTexture(new Rect(0,0,pubvar.baseW,pubvar.baseH), p2Texture);

		// 畫左上角小圖示
		GUI.DrawTexture(new Rect(910, 70, 60, 60), specIcon);
		// 畫Logo
		GUI.DrawTexture(new Rect(800, 170, 134, 72), PVQCTexture, ScaleMode.ScaleToFit);
		GUI.DrawTexture(new Rect(640,280,130,140), QRpub, ScaleMode.ScaleToFit);	//PUB
		GUI.DrawTexture(new Rect(800,280,130,140), QRWeChat, ScaleMode.ScaleToFit);	//WeChat
		// 顯示載入的作者, 測驗版本
		guiStyle.alignment = TextAnchor.MiddleLeft;
		guiStyle.fontSize = 32;
		guiStyle.normal.textColor = pubvar.myBlue;
		guiStyle.wordWrap = false;
		GUI.Label(new Rect(240,50,600,100), pubvar.myTitle + pubvar.StrTable[57] + "\n" + pubvar.myTitle2, guiStyle);	
		// 主文
		guiStyle.fontSize = 36;
		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.normal.textColor = pubvar.mycolor6;
		guiStyle.wordWrap = true;
		GUI.Label(new Rect(70,160,pubvar.baseW-80,610), pubvar.myMsg, guiStyle);	
		guiStyle.fontSize = 28;		
		GUI.Label(new Rect(70,495,pubvar.baseW-80,610), myMsg3, guiStyle);
		//Button and effects.
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		if(GUI.Button(new Rect(208, 625, 200, 50),pubvar.StrTable[0],guiStyle2)){
			// Cleared so the message built in Start does not carry into the next scene.
			pubvar.myMsg = String.Empty;
			if(pubvar.LoginSuccessFlag == 1){
				Application.LoadLevel("selecttestScene");
			} else {
				Application.LoadLevel("MainScene");
			}
		}
		if(GUI.Button(new Rect(616, 625, 200, 50), pubvar.StrTable[33],guiStyle2)){
			if(pubvar.LoginSuccessFlag == 1){
				pubvar.WantToLogut = true;
				// The count is never taken below zero; from 0 it stays 0, and that value is sent.
				if(pubvar.numOnLine > 0)
					pubvar.numOnLine -= 1;
				StartCoroutine(shared.LoginOnline(pubvar.numOnLine.ToString()));
				// StartCoroutine runs LoginOnline up to its first yield before returning, so this
				// check sees only what LoginOnline changed before that point.
				if(!pubvar.WantToLogut) {
					pubvar.myMsg = pubvar.StrTable[138];
				} else {
					pubvar.LoginSuccessFlag = 0;
					pubvar.myMsg = pubvar.StrTable[17];
				}
			} else {
				Application.Quit();
			}
		}
		pubvar.LowTitle2(guiStyle);
	}
}	//CLASS ENDING
