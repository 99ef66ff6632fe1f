/*
 * Loads and filters the word table, resets the per-session answer table and draws shared score,
 * answer-check and footer labels for the quiz scenes. initMydic reads every row of a dic file into
 * mydic2 and keeps words at or below myGrade in mydic, setting myint to one past the last kept
 * slot. InitMyPick relies on myint to know how many mydic slots to clear. The score and answer
 * helpers read mypick, xitem and oxs. CngBtnTxt, JmpNxtTstScn and the selection screen use
 * toggleTxt indices 1 to 6 to choose the next test scene.
 */
using UnityEngine;
public partial class pubvar  {//所有prefab都要用到的統一的宣告 
/// <summary>
/// One word per index across parallel arrays. The constructor stores the given array references as
/// they are, so callers share them.
/// </summary>
public struct dicwords {
 public int[] wid;
 public int[] rankx;
 public int[] ranky;
 public string[] engword;
 public string[] chnword;
 public string[] fn;
 public string[] avoiditems;
 public string[] preferitems;
 public bool[] xused;
 public int[] xtxused;
 public dicwords(int[] w1, int[] ran1, int[] ran2, string[] eng1, string[] chn1, string[] fn1, string[] avoid1, string[] pref1, bool[] ud1, int[] txud1){
 wid = w1;
 rankx = ran1;
 ranky = ran2;
 engword = eng1;
 chnword = chn1;
 fn = fn1;
 avoiditems = avoid1;
 preferitems = pref1;
 xused = ud1;
 xtxused = txud1;
}
} 
/// <summary>
/// One answered item per index across parallel arrays: the item's tx and pwid, whether it was
/// right, the typed answer, and four option texts each with a number.
/// </summary>
public struct pickeditems {
 public int[] tx;
 public int[] pwid;
 public bool[] rightwrong;
 public string[] youranswer;
 public int[] myopt1num;
 public string[] myopt1;
 public int[] myopt2num;
 public string[] myopt2;
 public int[] myopt3num;
 public string[] myopt3;
 public int[] myopt4num;
 public string[] myopt4;
public pickeditems(int[] t1, int[] pw1, bool[] rw1, string[] ya1, int[] op1n, string[] op1, int[]  op2n, string[] op2, int[]  op3n, string[] op3, int[] op4n, string[] op4){
 tx = t1;
 pwid = pw1;
 rightwrong = rw1;
 youranswer = ya1;
 myopt1num = op1n;
 myopt1 = op1;
 myopt2num = op2n;
 myopt2 = op2;
 myopt3num = op3n;
 myopt3 = op3;
 myopt4num = op4n;
 myopt4 = op4;
}
} // 存玩家的答案
//____________________________________________________________________________________________________
void copyDict2Dict(int s, int d){
	mydic.wid[d] = mydic2.wid[s];
	 mydic.engword[d] = mydic2.engword[s];
	 mydic.chnword[d] = mydic2.chnword[s];
	 mydic.fn[d] = mydic2.fn[s];
	 mydic.avoiditems[d] = mydic2.avoiditems[s];
	 mydic.rankx[d] = mydic2.rankx[s];
	 mydic.preferitems[d] = mydic2.preferitems[s];

}

 /// <summary>
 /// Reads the word table dic{x}.txt into mydic2 from index 1, a row a word with its fields
 /// tab-separated in the order of dicwords, then copies the words up to myGrade into mydic; myint
 /// becomes the number copied plus one.
 /// </summary>
 public void initMydic(int x){
	// Both row and slot numbering start at 1, so slot 0 of both tables stays unused. Each row
	// needs at least eight tab fields, and the first three must be integers, or Split indexing and
	// int.Parse throw. Example: rows with rankx 1, 3, 2 and myGrade 2 keep rows 1 and 3 in mydic
	// slots 1 and 2, so myint ends at 3.
	string[] rows = System.IO.File.ReadAllLines(pathForDocumentsFile("dic" + x + ".txt"));
	int d = 1;
	for (int s = 1; s <= rows.Length; ++s){
		string[] f = rows[s-1].Split('\t');
		mydic2.wid[s] = int.Parse(f[0]);
		mydic2.rankx[s] = int.Parse(f[1]);
		mydic2.ranky[s] = int.Parse(f[2]);
		mydic2.engword[s] = f[3];
		mydic2.chnword[s] = f[4];
		mydic2.fn[s] = f[5];
		mydic2.avoiditems[s] = f[6];
		mydic2.preferitems[s] = f[7];
		if (mydic2.rankx[s] <= myGrade){
			copyDict2Dict(s, d);
			++d;
		}
	}
	myint = d;
 }

 /// <summary>
 /// Longer text gets a smaller font size and null gets the largest. Example: 50 characters falls in
 /// 43 to 69 and returns 28; 240 or more returns 14.
 /// </summary>
 public static int dynamicfontsize(string xStr){
   if (xStr == null) {return 32 ;}
   int x = xStr.Length;
   if (x < 30) { return 32;}
   else if (x >= 30 && x < 43) { return 30;}
   else if (x >= 43 && x < 70) { return 28;}
   else if (x >= 70 && x < 80) { return 26;}
   else if (x >= 80 && x < 110) { return 24; }
   else if (x >= 110 && x < 180) { return 20; }
   else if (x >= 180 && x < 240) { return 16; }
   else { return 14;}
 }
 /// <summary>
 /// Draws the footer row at y 720 in base coordinates and changes the passed style for later
 /// callers. When xmode is 2, the name comes from FullName(1), which puts the user name on a second
 /// line.
 /// </summary>
 public static void LowTitle2(GUIStyle guiStyle){
	guiStyle.alignment = TextAnchor.MiddleLeft;
    guiStyle.fontSize = 18;
    guiStyle.wordWrap = true;
    guiStyle.richText = true;	
	GUI.Label(new Rect(40,720, 440, 20),"<color=white>Email:</color><color=yellow>"+stringOfEmail+"</color>", guiStyle);
	if (xmode == 2) {
		GUI.Label(new Rect(460,720, 300, 20),"<color=white>Name:</color><color=yellow>"+FullName(1)+"</color>", guiStyle);
	}else {GUI.Label(new Rect(460,720, 300, 20),"<color=white>Name:</color><color=yellow>"+myUserName+"</color>", guiStyle);}
	GUI.Label(new Rect(780,720, 350, 20),"<color=white>Authentication Code:</color><color=yellow>"+(xmode==2?"ON":"OFF")+"</color>", guiStyle);
} 
 
public static void TheXitem(int x, int y, GUIStyle guiStyle){
      guiStyle.fontSize = 36;
      guiStyle.alignment = TextAnchor.UpperLeft;
      // Sets the style's font size to 36 and shows xitem in blue between two table strings.
      GUI.Label(new Rect(x,y,250, 36),StrTable[45]+"<color=blue>"+xitem+"</color>"+StrTable[87], guiStyle);

}
  //******************************************************
 public static void rightAndwrong(int x, int y, int testnum, int pickIndex, GUIStyle guiStyle){
  //x, y are the upper left corner coordinates for 方塊
   int sizet =36;
   // Nothing is drawn for an item with no recorded answer.
   if (mypick.youranswer[pickIndex] != null) { 
     guiStyle.fontSize = sizet;
    guiStyle.wordWrap = true;
    guiStyle.alignment = TextAnchor.UpperLeft;
    guiStyle.richText = true;
      // Builds the status text, with the right/wrong word in blue or red. In the testnum 1 branch
      // it is drawn on its own line and then cleared; the other branch keeps it as the start of a
      // single-line message.
      string xMsg = StrTable[47]; 
      if (mypick.rightwrong[pickIndex]){ xMsg = xMsg + "<color=blue>"+StrTable[48];}
      else {xMsg = xMsg + "<color=red>"+StrTable[49];}
      xMsg = xMsg + "</color>";

//******************************************************
      if (testnum == 1) { //是t1 也就是看英文字選中文
      GUI.Label(new Rect(x,y,sizet*5, sizet), xMsg, guiStyle);
      xMsg = string.Empty;
      // The colour change stays on the passed style after this call returns.
      guiStyle.normal.textColor = mycolor6; 
      
      
		// Uses the smaller of the two sizes so the longer of the answer and xoopt1 fits. Example:
		// an answer of 35 characters gives 30 and an option of 50 gives 28, so 28 is used.
		guiStyle.fontSize = dynamicfontsize(mypick.youranswer[pickIndex])<dynamicfontsize(xoopt1)?dynamicfontsize(mypick.youranswer[pickIndex]):dynamicfontsize(xoopt1);
	  
		GUI.Label(new Rect(x+guiStyle.fontSize*2,y+sizet+10,baseW-(x+40), guiStyle.fontSize), 
    		StrTable[50]+"<color=blue>"+xoopt1+"</color>",
		    guiStyle);



      xMsg = StrTable[51];
      if (mypick.rightwrong[pickIndex]){ 
		    xMsg = xMsg + "<color=blue>"+mypick.youranswer[pickIndex]+"</color>";
        }
        else {
      // For a wrong answer, the answer is copied up to the first character that differs from
      // xoopt1. From that character on it turns red until the end. Example: correct "cat" and
      // answer "cut" give "c", then red "ut".
      int tt;    
			int correctLen=0;
			int answerLen=0;
			guiStyle.richText = true;
			string answer=mypick.youranswer[pickIndex];
			string correct=xoopt1;
			correctLen=correct.Length;
			answerLen=answer.Length;
			if (correctLen == answerLen){
				for (tt = 0; tt < correctLen; tt++) {
					if (correct[tt] == answer[tt]) {
						xMsg = xMsg + answer[tt];
					} else {xMsg = xMsg+"<color=red>"+answer[tt]; break;}
				}
				if (tt < correctLen) {xMsg = xMsg + answer.Substring(tt+1,correctLen-tt-1) +"</color>";}
			}
			// When the answer is shorter and is a prefix of the correct text, no character is
			// marked red.
			if (correctLen > answerLen) {
				for (tt = 0; tt < answerLen; tt++) {
					if (correct[tt] == answer[tt]) {
						xMsg = xMsg + answer[tt];
					} else {xMsg = xMsg+"<color=red>"+answer[tt]; break;}
				}
				if (tt < answerLen) {xMsg = xMsg + answer.Substring(tt+1,answerLen-tt-1) +"</color>";}
			}
			// When the answer is longer and the correct text is a full prefix of it, only the
			// extra tail is red. If the tail starts with a space, that space is shown as "@".
			// Example: correct "cat" and answer "cat s" give "cat" then red "@s".
			if (correctLen < answerLen) {
				for (tt = 0; tt < correctLen; tt++) {
					if (correct[tt] == answer[tt]) {
						xMsg = xMsg + answer[tt];
					} else {xMsg = xMsg+"<color=red>"+answer[tt]; break;}
				}
				if (tt < correctLen) {xMsg = xMsg + answer.Substring(tt+1,answerLen-tt-1) +"</color>";} 
				else { if (answer.Substring(tt,1) == " ") {
					xMsg = xMsg+"<color=red>@"+answer.Substring(tt+1,answerLen-tt-1) +"</color>";
				} else {
					xMsg = xMsg+"<color=red>"+answer.Substring(tt,answerLen-tt) +"</color>";
				}
				}
			}
			}//if (mypick.rightwrong[pickIndex]...else
      GUI.Label(new Rect(x,y+(sizet*2)+20,baseW-(x+40), guiStyle.fontSize), xMsg, guiStyle);
     // Puts the font size back to 36 for the next call.
     guiStyle.fontSize = sizet;

}//if (testnum == 1) { //是t1 也就是看英文字選中文 
      else {
		guiStyle.normal.textColor = mycolor6;
      // xMsg still holds the status text here, so this line appends to it. The answer is then
      // shown in blue or red depending on rightwrong.
      xMsg = xMsg + StrTable[50]+"<color=blue>"+mypick.tx[pickIndex]+"</color>";
      xMsg = xMsg + ", " +StrTable[51];
      if (mypick.rightwrong[pickIndex]){ xMsg = xMsg + "<color=blue>";}
      else {xMsg = xMsg+"<color=red>";}
      GUI.Label(new Rect(x,y,baseW, sizet), xMsg+mypick.youranswer[pickIndex]+"</color>", guiStyle);
      }
  }
  else {}
}// rightAndwrong
  //******************************************************
 public void showRightWrong(int x, int y, int testnum, GUIStyle guiStyle){
     // Shows oxs row 0 in blue and row 1 in red for this test's column, followed by xitem.
     GUI.Label(new Rect(x, y,myScreenW-5 , 32), StrTable[37]+"<color=blue>"+oxs[0,testnum]+"</color>"+StrTable[38]+"<color=red>"+oxs[1,testnum]+"</color>"+StrTable[39]+"<color=blue>"+xitem+"</color>"+StrTable[40], guiStyle);
	}// showRightWrong

  //******************************************************
  public string CngBtnTxt(int testnum){
     // If xEnd is false, the label is StrTable[41]. Otherwise it is 43 for test 6 or when no later
     // test is ticked, and 42 when one is. Example: testnum 3 with toggleTxt[5] ticked gives 42.
     // The window drawing runs on every call, whatever label is chosen.
     string xStr;
     if (xEnd == false)   {xStr = StrTable[41];}
      else {
        //如果目前是最後一個測試 譬如6,就直接下"結束此次瀏覽模式 或在大神榜看自己分數"
        if (testnum == 6){
          xStr = StrTable[43];
        }else{ //如果目前不是最後一個測試, 而後面的某個測試勾選中, 就寫「下一個測試」
               //如果目前不是最後一個測試, 而後面的沒有某個測試勾選中, 就寫「結束此次瀏覽模式」
         bool laterChecked = false;
         for (int x = testnum +1; x<= 6; ++x){
          if (toggleTxt[x]) {
            laterChecked = true;
            break;
          }
         }
         if (laterChecked) {
          xStr = StrTable[42];
         }
         else {xStr = StrTable[43];}
       }//if (testnum == 6){}else{
       if (MyMsgBox){
        myMsg = StrTable[143];
        myDrawWinMsg();
       }
      }

  myDrawWin();
  return xStr;
  }
  
 public void JmpNxtTstScn(int x, GUIStyle guiStyle2){
   // Indexed by test number. Slot 1 is empty because the scan below starts after the current test,
   // so it never picks test 1.
   string[] sceneNames = new string[]{"FinalScoreScene", string.Empty, "t2Scene", "t3Scene", "t4Scene", "t5Scene", "t6Scene"};
	 string LvlNm = sceneNames[0];
	 int t;
		// Acts only when the test has ended or the yes button is set. If no later test is ticked
		// it goes to FinalScoreScene. Example: x 2 with toggles 3 off and 4 on loads t4Scene.
		if (xEnd || MyYesBtn) {
				if (x >= 6) {
					LvlNm = sceneNames[0];
				}
					else {
						for (t = x+1; t <=6; ++t){
							if (toggleTxt[t]) {
								LvlNm = sceneNames[t];
                break;
								}
					}	
		    }
      // Cleared before loading so the next scene does not start with the flag already set.
      MyYesBtn = false;
			Application.LoadLevel(LvlNm);
      }
}
/// <summary>
/// Has an effect only when toggleErrOnly is set. A wrong item is looked up at position plus
/// xitembase. With -1 it scans down from xitem-1; a wrong item at i sets xitem to i+1, otherwise
/// xitem goes up by one. With 1 it scans up to numWdLearn; a wrong item at j sets xitem to j-1,
/// otherwise xitem goes down by one. Example: xitem 5, item 4 right and item 3 wrong, direction -1
/// gives xitem 4.
/// </summary>
public void moveNxtPre(int upORdown, bool toggleErrOnly, int xitembase){
	int i, j;
	bool found = false;
    if (toggleErrOnly){
		if (upORdown == -1) { //-1 for next one; +1 for previous one
			for (i=xitem-1; i>=1; --i) {
				if (!(mypick.rightwrong[i + xitembase])) {
					xitem = i+1;
					 found = true;
					break;
				}	
			}
			if (!found) {++xitem;}
		}  
		if (upORdown == 1) { //-1 for next one; +1 for previous one
			for (j=xitem+1; j<=numWdLearn; ++j) {
				if (!(mypick.rightwrong[j + xitembase])) {
					xitem = j-1;
					 found = true;
					break;
				}
			}
			if (!found) {--xitem;}
			
		} 
	}//if (toggleErrOnly){
}

 public void InitMyPick(){
	// Clears 6*mypicknum entries starting from index 0.
	for (int i =0; i< 6*mypicknum ;++i ){
		mypick.tx[i] = 0;
		mypick.pwid[i]= 0;
		mypick.rightwrong[i] = false;
		mypick.youranswer[i] = null;
		mypick.myopt1num[i] = 0;
		mypick.myopt1[i] = null;
		mypick.myopt2num[i] = 0;
		mypick.myopt2[i] = null;
		mypick.myopt3num[i] = 0;
		mypick.myopt3[i] = null;
		mypick.myopt4num[i] = 0;
		mypick.myopt4[i] = null;
	}

	// Resets the used flags only for mydic slots 1 to myint-1. This covers the words that
	// initMydic kept, so it depends on myint being set first.
	for (int i=1; i<myint; ++i){
		mydic.xused[i] = false;
		mydic.xtxused[i] = 0;
	} 
}

public string pathForDocumentsFile( string filename )
     {
      // On iOS it drops the last five characters of dataPath, then the last path segment, then
      // adds Documents. Example: "/a/b/App.app/Data" becomes "/a/b/Documents/" plus the file name.
      if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		 
          string path = Application.dataPath.Substring( 0, Application.dataPath.Length - 5 );
          path = path.Substring( 0, path.LastIndexOf( '/' ) ); //這兩行是拿根目錄
          return System.IO.Path.Combine( System.IO.Path.Combine( path, "Documents" ), filename );
        }
		else if (Application.platform == RuntimePlatform.Android)
        {
           // On Android and macOS the file sits in the parent of persistentDataPath. On other
           // platforms it sits in the parent of dataPath.
           string path = Application.persistentDataPath;
           path = path.Substring( 0, path.LastIndexOf( '/' ) );
           return System.IO.Path.Combine (path, filename);
		} 
		else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
           string path = Application.persistentDataPath;
           path = path.Substring( 0, path.LastIndexOf( '/' ) );
           return System.IO.Path.Combine( path, filename );
		} 
		else
        {
           string path = Application.dataPath;
           path = path.Substring( 0, path.LastIndexOf( '/' ) );
           return System.IO.Path.Combine( path, filename );
		} 
		
	    
    }
  
   /// <summary>
   /// Fills every pixel with one colour. Apply is required before the texture shows the new pixels.
   /// </summary>
   public Texture2D MakeTex( int width, int height, Color col ){
        Color[] pix = new Color[width * height];
        for(int i = 0; i < pix.Length; ++i)
            pix[i] = col;
        Texture2D result = new Texture2D( width, height );
        result.SetPixels( pix );
        result.Apply();
        return result;
    }
   
   public bool chkEmail(string chkstr)
    {
        if (chkstr == string.Empty
            || chkstr.Contains(" ")
            || !chkstr.Contains(".")
            || !chkstr.Contains("@")
            || chkstr.IndexOf('@') <= 0
            || chkstr.IndexOf('.') <= 0
            || chkstr.Contains(".@")
            || chkstr.Contains("@.")
            || chkstr.Contains("@@")
            || chkstr.Contains("..")
            || chkstr.Substring(chkstr.Length - 1, 1) == ".")
        {
            return true;
        }

        // More than one "@" gives more than two parts and is rejected.
        string[] emails = chkstr.Split('@');

        if (emails.Length > 2)
        {
            return true;
        }

        if (!emails[1].Contains("."))
        {
            return true;
        }

        return false;
    }
  
      
/// <summary>
/// Scans from xNum down to 1. The first ticked rank sets myGrade and selectRankName and ticks every
/// lower rank. Example: only rank 2 ticked with xNum 3 sets GradeIDs[2] and ticks rank 1. If
/// nothing is ticked, rank 1 is ticked and myGrade is set from it, while selectRankName keeps its
/// old value.
/// </summary>
public void RankSelection(int xNum){
  int found = 0;
    for (int x = xNum; x > 0; --x) {
          if (RanktoggleTxt[x]) {
            myGrade = GradeIDs[x];
            selectRankName = RanktestTitles[x];
            found = 1;
            for (int j = 1; j < x; ++j){
          RanktoggleTxt[j] = true;
        }
            break;
          }
    }
   if (found == 0) {
    RanktoggleTxt[1] = true;
          myGrade = GradeIDs[1];
   }
   
} 

public static string FullName(int x){
 string MsgName;
 switch (myNmFmt){
   // Format "1" gives "LAST, FIRST", "2" gives "LAST FIRST", and any other value gives "FIRST
   // LAST".
   case "0": MsgName = myEngFirstNm + " "+ myEngLastNm;break;
   case "1": MsgName = myEngLastNm + ", "+ myEngFirstNm;break;
	case "2": MsgName = myEngLastNm + " "+ myEngFirstNm;break;
	default: MsgName = myEngFirstNm + " "+ myEngLastNm;break;
   }
    // Only the name is upper-cased. The user name is appended afterwards, so it keeps its case.
    // When x is 1, the user name goes on a new line.
    MsgName = MsgName.ToUpper();
	if (x == 1) {MsgName = MsgName + "\n"+myUserName;}
	else{MsgName = MsgName + " "+myUserName;}  
	return MsgName;
}

}//pubvar.cs
