/*
 * Builds a score report for parts 1 to 6 from pubvar.oxs when the scene wakes, shows it and
 * uploads the scores. Awake fills finalstr and the totals in column 0 of oxs, then starts
 * SaveScoreToDB if the total score is non-zero. The upload sets sendStatus and myMsg2, which OnGUI
 * uses to offer a retry and to choose the exit buttons. getLastScore is a separate public
 * coroutine that fills pubvar.LastScrt1 to LastScrt6 and LastScrSpt from a server reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalScoreCode : MonoBehaviour {
	private pubvar shared = new pubvar();
	private HHFtimer myTimer = new HHFtimer();
	/// <summary>
	/// Set to true in Start; set to false after a failed upload or a reply starting with '-', which
	/// makes the retry button appear.
	/// </summary>
	private bool sendStatus;
	public String finalstr;
	private bool pass1;
	/// <summary>
	/// Counts parts 2 to 6 that score 70 or more; only a count of 5 adds the closing lines, and in
	/// mode 2 it enables the ReConfirmScene exit.
	/// </summary>
	private int pass5;
	private GUIStyle guiStyle = new GUIStyle();
	private GUIStyle guiStyle2 = new GUIStyle();
	private String myMsg2 = String.Empty;

	public Texture2D specIcon;
	public Texture2D p2Texture;
	public GUISkin testGUIskin;
	public string stringOfKeyin;

	void Start() {
		shared.AdjScale();
		sendStatus = true;
	}

	void OnApplicationQuit() {
		Application.CancelQuit();
	}
	
	void Update() {

	}

	void Awake() {
		pass1 = false; pass5 = 0;
		finalstr = pubvar.myServerDate + " " + pubvar.myServerTime + "(" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ") " + pubvar.StrTable[121] + "\n";
		if(pubvar.xmode == 2) {
			finalstr += pubvar.StrTable[4] + pubvar.atxt2 + "\n";	
			finalstr += pubvar.StrTable[3] + pubvar.atxt1 + "\n";
		}
			
		// Column 0 holds totals, with row 0 the summed score and row 2 the summed time; both are
		// zeroed here before the loop adds to them.
		pubvar.oxs[0,0] = 0; pubvar.oxs[2,0] = 0;
		for(int i=1;i<=6;i++) {
			if(pubvar.toggleTxt[i]) {
				// A shown part is counted only when rows 0 and 1 add up to mypicknum-1; for
				// example, with mypicknum 51 the two rows must total 50.
				if((pubvar.oxs[0,i]+pubvar.oxs[1,i]) == (pubvar.mypicknum-1)) {
					// The score is right-aligned in a width of 3 and wrapped in blue rich-text
					// tags, which OnGUI renders because richText is turned on there.
					finalstr += pubvar.StrTable[58] + i + pubvar.StrTable[59] + "<color=blue>" + String.Format("{0,3:###}", pubvar.oxs[0,i].ToString()) + "</color>" + pubvar.StrTable[166];
					finalstr += pubvar.StrTable[60] + myTimer.timeStr(pubvar.oxs[2,i]) + " ";
					if(i==1) {	//first-part (15*1.667) = 25
						// Part 1 passes at 40 or more, while the other parts need 70.
						pass1 = pubvar.oxs[0,i] >= 40;
						finalstr += pass1 ? pubvar.StrTable[160] : pubvar.StrTable[161];
					} else {
						finalstr += pubvar.oxs[0,i] >= 70 ? pubvar.StrTable[160] : pubvar.StrTable[161];
						pass5 += pubvar.oxs[0,i] >= 70 ? 1 : 0;
					}
					pubvar.oxs[0,0] = pubvar.oxs[0,0] + pubvar.oxs[0,i];
					pubvar.oxs[2,0] = pubvar.oxs[2,0] + pubvar.oxs[2,i];
				} else {
					finalstr += pubvar.StrTable[58] + i + pubvar.StrTable[61] + myTimer.timeStr(pubvar.oxs[2,i]);
					// An uncounted part has its score rows zeroed, so it adds nothing to the total
					// and is uploaded as 0, but its time still counts toward the total time.
					pubvar.oxs[0,i] = 0; pubvar.oxs[1,i] = 0;
					pubvar.oxs[2,0] = pubvar.oxs[2,0] + pubvar.oxs[2,i];
				}
			} else {	// Not show.
				finalstr += pubvar.StrTable[58] + i + pubvar.StrTable[62];
			}
		}
		// Both closing messages need all five of parts 2 to 6 passed; the first one, which
		// includes StrTable[163], also needs part 1 passed.
		if(pass1 && (pass5==5)) {
			finalstr += "\n" + pubvar.StrTable[162] + pubvar.StrTable[163] + pubvar.StrTable[164] + pubvar.StrTable[165];
		}
		if((pass1==false) && (pass5==5)) {
			finalstr += "\n" + pubvar.StrTable[162] + pubvar.StrTable[164] + pubvar.StrTable[165];
		}
		finalstr += "\n" + pubvar.StrTable[63] + "<color=blue>" + pubvar.oxs[0,0] + "</color>" + pubvar.StrTable[167];
		finalstr = finalstr + pubvar.StrTable[64] + myTimer.timeStr(pubvar.oxs[2,0]);
		// A zero total is never uploaded, and sendStatus stays true, so no retry button appears.
		if(pubvar.oxs[0,0] != 0) {
			StartCoroutine(SaveScoreToDB());	//save
		}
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
		guiStyle.normal.textColor = pubvar.myBlue;
		GUI.Label(new Rect(250,55,600,40), pubvar.myTitle + pubvar.StrTable[57] + "\n" + pubvar.myTitle2, guiStyle);	
		// 顯示得分
		guiStyle.fontSize = 36;
		GUI.Label(new Rect(330,105,350,40), pubvar.StrTable[65], guiStyle);
		// 產生考科得分資訊
		guiStyle.richText = true;
		guiStyle.alignment = TextAnchor.UpperLeft;
		guiStyle.fontSize = 22;
		guiStyle.wordWrap = true;
		GUI.Label(new Rect(40,160,pubvar.baseW-80,475),finalstr,guiStyle);
		// 顯示狀態資訊
		guiStyle.wordWrap = true;
		guiStyle.normal.textColor = Color.red;
		GUI.Label(new Rect(40,520,pubvar.baseW-60,80),myMsg2,guiStyle);
		guiStyle.normal.textColor = pubvar.mycolor6;
		
		//Button and effects.
		guiStyle2 = GUI.skin.button;
		guiStyle2.fontSize = 32;
		// The retry button appears only after a failed send and hides while the new send is pending;
		// myMsg2 is cleared first so a new status message replaces the old one.
		if(!sendStatus && GUI.Button(new Rect(412, 625, 200, 50),pubvar.StrTable[159],guiStyle2))	//傳送失敗
		{
			myMsg2 = String.Empty;
			sendStatus = true;
			StartCoroutine(SaveScoreToDB());	//再傳送一次
		}
		// In mode 2, with all five later parts passed and no known send failure, the only exit
		// leads to ReConfirmScene.
		if(sendStatus==true && (pubvar.xmode == 2) && (pass5==5)) {	//補回幾題.
			if(GUI.Button(new Rect(718, 625, 200, 50),pubvar.StrTable[0],guiStyle2))
				Application.LoadLevel("ReConfirmScene");
		} else {
			if(pubvar.anaFlag) {
				if(GUI.Button(new Rect(106, 625, 200, 50),pubvar.StrTable[66],guiStyle2)){
					Application.LoadLevel("anasel");
				}
			}
			if(GUI.Button(new Rect(718, 625, 200, 50), pubvar.StrTable[0],guiStyle2)){
				// All three rows of every column, totals included, are cleared so the next test
				// starts from zero.
				for(int i=0 ; i <= 6 ; i++)	{
					pubvar.oxs[0,i] = 0; pubvar.oxs[1,i]=0;pubvar.oxs[2,i]=0;
				}
				Application.LoadLevel("selecttestScene");
			}
		}
		guiStyle.wordWrap = false;
		pubvar.LowTitle2(guiStyle);
	}
	
	IEnumerator SaveScoreToDB() {
		// With uploads off, nothing is sent and sendStatus keeps its current value.
		if(pubvar.upLoadFlag==true){
			WWWForm form = new WWWForm();
			form.AddField("permit_ID",pubvar.myPermit_ID);
			form.AddField("auth_ID","0");
			form.AddField("xgrade",pubvar.myGrade);
			form.AddField("s1",pubvar.oxs[0,1]);
			form.AddField("s2",pubvar.oxs[0,2]);
			form.AddField("s3",pubvar.oxs[0,3]);
			form.AddField("s4",pubvar.oxs[0,4]);
			form.AddField("s5",pubvar.oxs[0,5]);
			form.AddField("s6",pubvar.oxs[0,6]);
			// s7 and s8 are always sent as 0.
			form.AddField("s7",0);
			form.AddField("s8",0);
			form.AddField("sTotal",pubvar.oxs[0,0]);
			form.AddField("xSpent",myTimer.timeStr(pubvar.oxs[2,0]));
			if(pubvar.xmode == 2) {
				form.AddField("xCert",pubvar.atxt1);
				form.AddField("xinvigi",pubvar.atxt2);
				form.AddField("xfive",pubvar.atxt3);
			} else {
				form.AddField("xCert",String.Empty);
				form.AddField("xinvigi",String.Empty);
				form.AddField("xfive",String.Empty);
			}

			WWW www = new WWW(pubvar.SaveScoreURL,form);
			yield return www;
			if(String.IsNullOrEmpty(www.error)) {
				myMsg2 = pubvar.StrTable[67];
				// A reply starting with '-' is handled as a failure even though the request
				// succeeded; myMsg2 keeps StrTable[67] in front of the failure text.
				if(www.text[0] == '-') {
					sendStatus = false;
					if(pubvar.xmode == 2) {
						string title = pubvar.myTitle.Replace("\n"," ");
						// The file name joins the title (newlines replaced by spaces), the server
						// date, the user name and characters 0-1, 3-4 and 6-7 of myServerTime, so
						// "14:05:09" gives "140509"; myServerTime needs at least 8 characters.
						string xpath = title + pubvar.myServerDate + pubvar.myUserName + pubvar.myServerTime.Substring(0,2) + pubvar.myServerTime.Substring(3,2) + pubvar.myServerTime.Substring(6,2) + ".PNG";
						Application.CaptureScreenshot(shared.pathForDocumentsFile(xpath));
						myMsg2 += pubvar.StrTable[68] + shared.pathForDocumentsFile(String.Empty);
					}
					if(pubvar.xmode!=2)
						myMsg2 += pubvar.StrTable[170];	//返回後請按「傳送成績」
				} else {
					sendStatus = true;
					myMsg2 += pubvar.StrTable[69];
				}
			} else {
				// A network error takes the same path as a '-' reply, but without the StrTable[67]
				// prefix.
				sendStatus = false;
				if(pubvar.xmode == 2) {
					string title = pubvar.myTitle.Replace("\n"," ");
					string xpath = title + pubvar.myServerDate + pubvar.myUserName + pubvar.myServerTime.Substring(0,2) + pubvar.myServerTime.Substring(3,2) + pubvar.myServerTime.Substring(6,2) + ".PNG";
					Application.CaptureScreenshot(shared.pathForDocumentsFile(xpath));
					myMsg2 += pubvar.StrTable[68] + shared.pathForDocumentsFile(String.Empty);
				}
				if(pubvar.xmode!=2)
					myMsg2 += pubvar.StrTable[170];	//返回後請按「傳送成績」
			}
		}
	}
	
	public IEnumerator getLastScore() {
		string reply = String.Empty;
		WWWForm form = new WWWForm();
			form.AddField("permit_ID",pubvar.myPermit_ID);
			form.AddField("xgrade",pubvar.myGrade);
			form.AddField("certscodeid",pubvar.atxt1);
			form.AddField("invigilator",pubvar.atxt2);
			form.AddField("LastFive",pubvar.atxt3);
		WWW www = new WWW(pubvar.getLastScoreURL,form);
		yield return www;
		if(www.error != null) {
			pubvar.LastScrt1 = -2;	// No Internet net
		} else {
			reply = www.text;
			// A reply of 4 characters or fewer sets LastScrt1 to -1, and a network error sets -2.
			// Otherwise two characters are cut from each end and the rest is split on commas.
			if(reply.Length > 4) {	//回傳的格式成功失敗都返回兩個中括號
				reply = reply.Substring(2, reply.Length-4);//剝去前後四個字元
				string[] fields = reply.Split(','); 
				// Fields 0 to 2 and field 9 lose their first and last character, so 'abc' becomes
				// abc. Fields 3 to 8 are parsed as integers, so the reply needs at least ten
				// fields.
				for(int i=0; i < 3; i++) {
					fields[i] = fields[i].Substring(1, fields[i].Length-2); //去除單引號
				}
				fields[9] = fields[9].Substring(1, fields[9].Length-2); //去除單引號
				pubvar.LastScrt1 = int.Parse(fields[3]);
				pubvar.LastScrt2 = int.Parse(fields[4]);
				pubvar.LastScrt3 = int.Parse(fields[5]);
				pubvar.LastScrt4 = int.Parse(fields[6]);
				pubvar.LastScrt5 = int.Parse(fields[7]);
				pubvar.LastScrt6 = int.Parse(fields[8]);
				pubvar.LastScrSpt = fields[9];
			} else {
				pubvar.LastScrt1 = -1;	// No Result
			}
		}
	}
}
