/*
 * Shows a summary of the entered details, and lets the user go on to test selection only after
 * ticking a checkbox, or return to MainScene. The checkbox flag is this class's only state and is
 * reset in Start; everything else is read from pubvar on each OnGUI pass.
 */
using UnityEngine;

public class Confirm : MonoBehaviour {
	private pubvar shared = new pubvar();
	
	public GUISkin testGUIskin;
	public Texture2D specIcon;
	public Texture2D p2Texture;
	private GUIStyle guiStyle = new GUIStyle();
	private GUIStyle guiSty2 = new GUIStyle();
	private GUIStyle guiSty3 = new GUIStyle();
	private bool mychkbox;
		
	void Start() {
		pubvar.myScreenW = Screen.width;
		shared.AdjScale();
		// Unticked on every entry, so the confirm button starts hidden.
		mychkbox = false;
	}

	void OnApplicationQuit() {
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
		// 顯示載入的作者, 測驗版本
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.fontSize = 28;
		guiStyle.wordWrap = false;
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label(new Rect(250,55,600,40), pubvar.myTitle + pubvar.StrTable[57] + "\n" + pubvar.myTitle2, guiStyle);	
		
		// 說明
		guiStyle.alignment = TextAnchor.MiddleLeft;
		guiStyle.fontSize = 30;
		GUI.Label(new Rect(440,105,550,40), pubvar.StrTable[173], guiStyle);
		// The numbered lines show stringOfEmail, atxt3, FullName(0) and the title pair, each after
		// its own StrTable caption.
		GUI.Label(new Rect(40,200,550,40), "1:" + pubvar.StrTable[74] + pubvar.stringOfEmail, guiStyle);
		GUI.Label(new Rect(40,260,550,40), "2:" + pubvar.StrTable[5] + pubvar.atxt3, guiStyle);
		GUI.Label(new Rect(40,320,550,40), "3:" + pubvar.StrTable[175] + pubvar.FullName(0), guiStyle);		
		guiSty2.fontSize=18;
		guiSty2.normal.textColor=Color.red;
		GUI.Label(new Rect(40,365,550,40), pubvar.StrTable[177], guiSty2);		
		GUI.Label(new Rect(40,410,550,80), "4:" + pubvar.StrTable[176] + pubvar.myTitle + "\n" + pubvar.myTitle2, guiStyle);		
		
		//Button and effects.
		guiSty3 = GUI.skin.button;
		guiSty3.fontSize = 32;
		// GUI.Toggle returns the new state on each pass, so it must be written back to the field
		// or clicks are lost.
		mychkbox=GUI.Toggle(new Rect(40,520,40,40), mychkbox,pubvar.StrTable[174],testGUIskin.customStyles[0]);
		// Because && short-circuits, the confirm button is not drawn at all until the box is
		// ticked.
		if(mychkbox && (GUI.Button(new Rect(208, 625, 200, 50),pubvar.StrTable[32],guiSty3))) {
			Application.LoadLevel("selecttestScene");
		}
		if(GUI.Button(new Rect(616, 625, 200, 50), pubvar.StrTable[0], guiSty3)){
			Application.LoadLevel("MainScene");
		}
		pubvar.LowTitle2(guiStyle);
	}
}
