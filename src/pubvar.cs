/*
 * Shared state and helpers for a vocabulary test built on Unity's immediate-mode GUI. The static
 * fields hold the fixed strings, the test settings, two word dictionaries, the picked-question
 * store, timers, scores, dialog flags and server endpoints, so every screen that shares this
 * partial class reads the same values. StrTable is read by index (for example 1, 2, 88, 156 and
 * 157 here), so an entry inserted mid-table shifts every later index. GenItems draws one
 * question's target word and, outside PK mode, three distractors into myoptions, and EndofTestX
 * and CalTimeStr turn the timer and the oxs tallies into results. The window methods draw popups
 * driven by the MydoWindow, MyMsgBox and MyYNdiag flags, and LoginOnline is a coroutine that posts
 * online status and then, once, the used quantity.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public partial class pubvar : MonoBehaviour {
//-------畫面常數區---------------------------------
	public static string VerStr="Ver.12132019";
	public static string myTitle="VQC 英文單字能力";
	public static string myTitle2="<color=#aa07b1><size=24>Pre-Intermediate (A2), for Junior High level</size></color>";
	/// <summary>
	/// myint sets the length of every array in mydic and mydic2 and is the bound for random picks
	/// in GenItems; it also decides which GenItems branch runs, and at 2128 the xused branch is
	/// taken.
	/// </summary>
	public static int myint=2128;
	public static int TotalNumVoc=2400;//檢定用的單字表，總量是2400個
	public static int halfTotalNumVoc=299;//檢定用的單字表，總量的1/8
	public static int myGrade=7;
	public static int authBit=4;//3所有等級.4國小.5國中.6高中.7全民
	public static string[] authCode=new string[]{"B","B","B","z"};

	/// <summary>
	/// RanktestTitles and GradeIDs are parallel by index, with index 0 left blank or zero.
	/// </summary>
	public static string[] RanktestTitles = new string[]{"","1350 Words","1700 Words","2000 Words"};
	public static int[] GradeIDs = new int[]{0,5,6,7};


	/// <summary>
	/// Index 0 is the PK test and 1 to 6 are the six tests; timeLimit, toggleTxt and the oxs
	/// columns also have seven entries and use the same test numbers.
	/// </summary>
	public static string[] testTitles = new string[]{"PK測驗",
		"測驗1:看中文,拼寫英文",
		"測驗2:看英文,選中文",
		"測驗3:聽英文發音,選中文",
		"測驗4:聽英文發音,選英文",
		"測驗5:看中文,聽選英文發音",
		"測驗6:看英文,聽選英文發音"};
				
	public static string myBrandNm="PVQC ICT Sp";
	public static string myCmpNm="Fabrikam";
	/// <summary>
	/// myMsg is the text shown by DoWindow1 and DoWindow2; LoginOnline overwrites it with
	/// StrTable[88] when a request fails.
	/// </summary>
	public static string myMsg="歡迎光臨Fabrikam測評系統!";
	// ------------------------------------------
	public static string[] StrTable = new string[]{"返回", //0===
		"本測驗餘時:",//1
			"本測驗耗時:",//2
			"認證碼:",//3
			"監考員帳號:",//4===4
			"考生身份證末5碼:",//5
			"Email或Password不可是空的、不可包含空格(space)、Email必須包含@與句點(.)",//6
			"連接中，請稍候...",//7
			"Login",//8
			"Quit",//9
			"Goto server",//10
			"您已經輸入認證碼，表示是正式檢測，您還必須輸入「監考員帳號」與您自己的「身份證末5碼」。",//11===11
			"「認證碼」必須輸入「剛好15碼」，「身份證末5碼」必須輸入「剛好5碼」，請檢查您輸入的碼數是否正確。",//12
			"您輸入的認證碼錯誤。",//13
			"認證碼有問題。",//14
			"網路或server回應錯誤，請確認網路是連通的。",//15
			"查無此Email帳號，請確認Email正確後，再次按Login鈕。",//16
			"Logout成功，請再次按離開鈕。",//17===17
			"密碼正確。",//18
			"認證碼已經超出授權期間：\n",//19
			"現在不能使用，因為認證碼授權使用的時段是：",//20
			"認證碼的授權數量是",//21
			"，目前已經額滿了。",//22
			"授權日期有效。",//23
			"授權碼OK。",//24
			"歡迎",//25
			"已經重複登入，必須由公司處理後，才能使用，請與公司連絡。",//26
			"您的帳號還沒有開通授權使用此軟體。",//27
			"您的帳號開通授權不是此軟體，是其他軟體。",//28
			"授權日期已經過期，請與公司連絡。",//29
			"密碼不正確。",//30
			"請選取測驗",//31===31
			"OK",//32
			"離開",//33
			"題目:",//34
			"答題區(",//35
			"送出此答案",//36
			"對:",//37
			"題  錯:",//38
			"題  第",//39 (正確+錯誤題數) 和 目前第(XX)題
			"題",//40
			"停止測驗",//41
			"下一測驗",//42
			"看成績",//43
			"查答案請選取測驗",//44
			"題目:第",//45
			"只看答錯的",//46
			"本題",//47
			"答對。",//48
			"答錯。",//49
			"答案是:",//50
			"您的回答是:",//51
			"上一題",//52
			"已經是第1題",//53
			"下一題",//54
			"已是最後一題",//55
			"測驗:[",//56
			"測評系統",//57
			"\n測驗",//58
			"成績:",//59
			"，使用時間:",//60
			"沒做完100題，成績:0，使用時間:",//61
			"沒有選取。",//62
			"\n總成績:",//63
			"\n總使用時間:",//64
			"總成績",//65
			"查答案",//66
			"離開本畫面成績將清除。\n",//67
			"成績上傳失敗!請先確認網路正常連網，然後按下【再上傳成績】鈕，若登入後台(Goto server)\n發現成績未成功上傳時，請監考員協助將儲存於本軟體安裝所在位置的成績畫面檔案留存備查。\n(檔名：科目+日期+考生名+時間)",//68
			"成績上傳成功!",//69
			"，估計單詞量:",//70
			"網路有點慢、或沒連網，請再按一次Login後，等5秒試試看。",//71
			"免費試用",//72
			"手機號:",//73
			"Email:",//74
			"密碼:",//75
			"姓名:",//76
			"請輸入下列資料",//77
			"完成註冊可獲得免費三天試用。",//78
			"註冊",//79
			"不可是空的",//80
			"註冊成功，已經同時開通[相同等級]的[測評]與[學評]系統，請開始使用本系統",//81
			"註冊失敗，可能是手機號、email已經有人註冊過，請更正後，重新註冊。",//82
			"網路商店",//83
			"教學影片",//84
			"加公司的LINE",//85
			"必須全部是數字，且至少10個數字。",//86
			"題",//87
			"網路有點慢、或沒連網，造成連網失敗。",//88
			"還剩:",//89
			"用了:",//90
			"您機器上的[已學單詞總數+已刪除單詞數]=",//91
			",與後台的數值不同，請將此畫面截圖下來，傳給公司，為您解決此問題。",//92
			"找不到學習紀錄檔案",//93
			"。若是第一次使用，請執行初始化。",//94
			"天後複習",//95
			"維護功能",//96
			"初始化",//97
			"備份學習資料",//98
			"備份完成!",//99
			"還原學習資料",//100
			"沒有備份資料，無法還原!",//101
			"還原完成!",//102
			"題，成績:0",//103
			"您確定要初始化嗎?",//104
			"確定初始化",//105
			"初始化完成!",//106
			"刪除1K單詞表",//107
			"1K單詞表已經刪除!",//108
			"恢復所有刪除單詞",//109
			"已經恢復所有刪除單詞!",//110
			"數量:",//111
			"產生已學詞數",//112
			"您設定的數值不合理，不可大於",//113
			"完成產生已學詞數!",//114
			"聽音速讀",//115
			"刪掉這詞",//116
			"上一詞",//117
			"第一詞",//118
			"下一詞",//119
			"最後一詞",//120
			"測驗",//121
			"學新詞彙",//122
			"智慧複習",//123
			"已經無新詞彙",//124
			"無需複習",//125
			"已學數量:",//126
			"需複習量:",//127
			"已刪除量:",//128
			"每批數量:",//129
			"調出已經刪掉的詞",//130
			"維護",//131
			"學習場",//132
			"答題區(",//133
			"),題數:",//134
			",練習次數:",//135
			"練習結束，請進行測驗。",//136
			"答錯，請重新輸入。",//137
			"Logout失敗，請確認網路是連通的，再次按離開鈕。",//138
			"秒數:",//139
			">>",//140
			"保存密碼",//141
			"送出此答案",//142
			"本測驗結束，返回最後一題畫面後，\n請按「下一測驗」或「看成績」鈕進入下一項測驗。",//143
			"看答案",//144
			"請看答案!",//145
			"第",//146
			",連",//147
			"題無人錯",//148
			"請作答!",//149
			"請停止作答!",//150
			"長度=",//151
			"(全部)",//152
			"(本級)",//153
			"授權碼長度不足，請將此畫面截圖下來，傳給公司，為您解決此問題。",//154
			"您確定放棄本次所有成績不上傳嗎？任何一項選取的測驗沒有完成100題的測驗時，視為非正式測驗，成績將不會上傳。",//155
			"是",//156
			"否",//157
			"請先於上方答題區按一下，再開始輸入英文詞彙，\n作答完成後按「送出此答案」鈕、或按下鍵盤的Enter鍵。\n按下F10鍵可唸出聲音。",//158
			"再上傳成績",//159
			"通過",//160
			"<color=red>未通過</color>",//161
			"<color=red>恭喜您通過",//162
			"拼寫(Spelling)",//163
			"能力檢測!!",//164
			"請儘速與本檢定各區服務代表聯繫繳費申請證書。</color>",//165
			"分(滿分100分)",//166
			"分(滿分600分)",//167
			"返回選擇畫面後，將無法再查看本次測驗的作答內容，您確定要結束本功能嗎?",//168
			"沒有選做",//169
			"成績上傳失敗！請先確認網路正常連線，然後按下【再上傳成績】鈕重新上傳。",//170
			"Helps & Directions",//171
			"您輸入的監考員email不存在。",//172
			"考前再確認事項",//173
			"以上確認無誤",//174
			"證書姓名預覽：",//175
			"考試科目/級別：",//176
			"(※若原報名註冊資料有誤需修正或有特殊需求者，請於考試當天速洽國際證書代辦單位提出【考生資料修正】申報作業。\n若未提出則視同不需修正，成績通過且已繳費者將依照上列資料核發證書，後續如需修改姓名將另收取手續費。)",//177
			"考後離場前再確認事項",//178
			"1.後台Server今日接收的正式檢定成績如下：",//179
			"★若與剛才的檢定成績不符，請務必向監考員反映，以免成績遺失無法認列申請證書。",//180
			"成績我已確認完畢，有疑慮處已向監考員反映！",//181
			"2.成績通過且繳費申請證書者請留意：",//182
			"★若原報名註冊資料有誤需修正或有特殊需求者，請於考試當天速洽國際證書代辦單位提出申報作業。",//183
			"是，我已了解！",//184
			"Goto Server自行檢核成績",//185
			"查無成績",//186
			"個人資料使用授權",//187
			"我已瞭解並同意授權",//188
			"一、",//189
			"二、",//190
			"三、",//191
			"本人同意授權貴公司、辦理檢定單位、就讀學校、就讀補習班、父母、師長使用個人相關資料，辦理或運用於英文(如背單字、詞彙、句型、對話、其它等)或計算機等與其它專業類別的檢定、測驗、比賽、學習、評比、研究分析等活動之註冊、各項訊息通知、文件製作等所需一切必要及相關業務。",//192
			"貴公司應對上揭本人個人資料保密，除非經過本人允許才能公開或符合以下情況：\n1.經由合法公開的途徑。\n2.為免除本人生命、身體、健康、自由或財產上之危險。\n3.為保護或防衛活動相關人員或第三人的權益。\n4.為保護本活動各相關單位或其他單位之權益。",//193
			"貴公司應擔保絕不會意圖不法之所有任意出售、交換、或出租任何本人個人資料給其他團體、個人或私人企業。但有下列情形或類似之情形者，則可以提供：\n1.配合活動相關職權機關依職務需要之調查或使用。\n2.基於善意相信揭露為法律需要。\n3.為維護和改進活動服務而用於管理或保存。",//194
			"1.請先選取測驗字數", //195
			"2.請確認測驗項目", //196
			""};//197
	
	/// <summary>
	/// mypicknum-1 = 100 is the cap GenItems puts on xitem and the total EndofTestX forces each
	/// test's tallies to reach; mypick's arrays hold 6*101 = 606 entries.
	/// </summary>
	public static int mypicknum=101; //共出100題，最後1題當已作答的題庫來產生「最後一頁」畫面文字遠。
	/// <summary>
	/// GenItems increments this after every pick and refuses once it reaches 100, so it has to be
	/// set back to 0 before another set of questions can be drawn.
	/// </summary>
	public static int xitem=0;//出到第幾題
	/// <summary>
	/// Ten parallel arrays, each myint long; GenItems uses engword, avoiditems, xused and xtxused
	/// by the same index j.
	/// </summary>
	public static dicwords mydic = new dicwords(new int[myint], new int[myint], new int[myint], new string[myint], new string[myint], new string[myint], new string[myint], new string[myint], new bool[myint], new int[myint]);
	public static dicwords mydic2 = new dicwords(new int[myint], new int[myint], new int[myint], new string[myint], new string[myint], new string[myint], new string[myint], new string[myint], new bool[myint], new int[myint]);
	public static pickeditems mypick = new pickeditems(new int[6*mypicknum], new int[6*mypicknum], new bool[6*mypicknum], new string[6*mypicknum], new int[6*mypicknum], new string[6*mypicknum], new int[6*mypicknum], new string[6*mypicknum], new int[6*mypicknum], new string[6*mypicknum], new int[6*mypicknum], new string[6*mypicknum]);
	
	/// <summary>
	/// After GenItems, slot 0 holds the target index, slots 1 to 4 hold the four shown options with
	/// the target among them, and slot 5 holds the target's position (1 to 4).
	/// </summary>
	public static int[] myoptions = new int[]{-1,0,0,0,0,-1};
	/// <summary>
	/// Column is the test number. Row 2 is elapsed seconds, and rows 0 and 1 are tallies that
	/// EndofTestX makes sum to 100 by adding the shortfall to row 1.
	/// </summary>
	public static int[,] oxs = new int[3,7];
	
	public static bool[] toggleTxt = new bool[] {true,true,true,true,true,true,true};  
	public static bool[] RanktoggleTxt = new bool[] {true,true,true,true,true,true}; 

	/// <summary>
	/// Counts down during a test; elapsed time is timeLimit minus this value.
	/// </summary>
	public static float timeRemaining=0;
	/// <summary>
	/// Seconds per test: 1200 (20 minutes) for test 1 and 600 for tests 2 to 6, with index 0
	/// unused.
	/// </summary>
	public static float[] timeLimit=new float[] {0,1200,600,600,600,600,600};
	/// <summary>
	/// Once set, CalTimeStr shows elapsed instead of remaining time and EndofTestX records results.
	/// </summary>
	public static bool xEnd=false;
	public static bool anaFlag=false;
	public static bool upLoadFlag=false;
	public static bool MyMsgBox=false;
	public static string PKAuth;
	/// <summary>
	/// xtarget and xoopt1 to xoopt4 are the texts DoWindow0 shows for MydoWindow entries 0 to 4 in
	/// turn.
	/// </summary>
	public static string xtarget;
	public static string xoopt1;
	public static string xoopt2;
	public static string xoopt3;
	public static string xoopt4;
	public static int LastScrt1=0;
	public static int LastScrt2=0;
	public static int LastScrt3=0;
	public static int LastScrt4=0;
	public static int LastScrt5=0;
	public static int LastScrt6=0;
	public static string LastScrSpt;
	public static Texture2D aa1;
	public static Texture2D aa2;
	public static Texture2D aa3;
	public static Texture2D aa4;
	public static Texture2D aa5;
	public static Texture2D aa6;
	public static int anaSelectItem=0;
	
	/// <summary>
	/// Six slots, but only 0 to 4 are read by myDrawWin, DoWindow0 and ResetAllmyWin.
	/// </summary>
	public static bool[] MydoWindow=new bool[6]; 
	public static string selectRankName="";
	public static int checksum=0;
	public static string myServerDate="";
	public static string myServerTime="";
	/// <summary>
	/// Design resolution; AdjScale divides the real screen height by baseH, and the popup
	/// rectangles are laid out in these units.
	/// </summary>
	public static float baseW=1024.0f; 
	public static float baseH=768.0f;
	public static Vector2 scale;
	public static string myUserName="";
	public static string myEngLastNm="";
	public static string myEngFirstNm="";
	public static string myNmFmt="";
	public static int numOnLine=0;
	/// <summary>
	/// Equals 100, the per-test question count derived from mypicknum.
	/// </summary>
	public static int numWdLearn=mypicknum-1;
	
	
	
	/// <summary>
	/// The base comes from the SERVER_BASE_ADDR environment variable when set, otherwise from the
	/// fixed fallback. The URL fields below are joined once at static initialization, so assigning
	/// serverBaseAddr later does not change them.
	/// </summary>
	public static string serverBaseAddr=Environment.GetEnvironmentVariable("SERVER_BASE_ADDR") ?? "https://www.fabrikam-tw.example";
	public static string serverBaseAddrSC="https://www.fabrikam-cn.example/fabrikam2";
	public static string HelpBaseAddr="http://www2.fabrikam-world.example/directions/VQC_directions2-cht.php";
	public static string HelpBaseAddrSC="http://www2.fabrikam-world.example/directions/VQC_directions2-chs.php";
	public static string serverAddr=serverBaseAddr+"/VQScore010";
	public static string LoginURL=serverBaseAddr+"/testing/loginget5th.php";
	public static string LoginURL2=serverBaseAddr+"/VQScore/getdatetime.php"; //login同時上傳,取得時間
	public static string LogoutURL=serverBaseAddr+"/testing/loginOnline.php";
	public static string getCertURL=serverBaseAddr+"/testing/getCertData.php";
	public static string saveCertURL=serverBaseAddr+"/testing/saveCertData.php";
	public static string getLastScoreURL=serverBaseAddr+"/testing/getLastScore.php";
	public static string SetUserAgreeURL=serverBaseAddr+"/testing/SetUserAgree.php";

	/// <summary>
	/// Color32 bytes convert to Color components divided by 255, so 0xff is full alpha.
	/// </summary>
	public static Color myBlue=new Color32(0x07, 0x54, 0x70, 0xff);
	public static Color mycolor2=new Color32(0x01, 0x79, 0xd1, 0xff);
	public static Color mycolor3=new Color32(0x02, 0x02, 0x02, 0xff);
	public static Color mycolor4=new Color32(0x52, 0x52, 0x52, 0xff);
	public static Color mycolor5=new Color32(0xa3, 0x36, 0x00, 0xff);
	public static Color mycolor6=new Color32(0x07, 0x07, 0x07, 0xff);
	public static Color mycolor7=new Color32(0xaa, 0xe3, 0xe3, 0xff);

	public static string WebStoreAddr="http://shop.fabrikam.example/";
	public static string WebVideoAddr="https://www.youtube.com/results?search_query=english+vocabulary+lessons";
	public static string ChatAddr="http://line.me/ti/p/EXAMPLE-ID";




	public static string SaveScoreURL=serverBaseAddr + "/VQScore/scoresave10.php";

	public static string stringOfEmail="";
	public static string stringOfPwd="";
	public static string myPermit_ID="";
	public static string atxt1="";//傳到註冊畫面使用
	public static string atxt2="";//傳到註冊畫面使用
	public static string atxt3="";//傳到註冊畫面使用
	public static string saveRegURL=serverBaseAddr+"/testing/regsave.php";
	public static int CutDict=0;
	

	public static int xmode=0; //0為PK檢查狀態，不上傳。1為正式檢定，需login驗證。
	
	
	public static int myinttmp;
	/// <summary>
	/// Scratch indexes shared across calls; GenItems reuses both and leaves j holding its last
	/// random pick.
	/// </summary>
	int i=0,j=0;
	public static int LoginSuccessFlag=0;
	public static bool WantToLogut=false;
	
	public static bool MyYNdiag=false;
	public static bool MyYesBtn=false;

	/// <summary>
	/// Holds the current target's avoiditems text; GenItems rejects any distractor whose engword
	/// appears inside it.
	/// </summary>
	string targetAvoidStr="";

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}	

	/// <summary>
	/// Returns false without changing anything once 100 items are drawn or if xitem is negative.
	/// Random.Range with ints excludes the upper bound, so j falls in 1 to myint-2. A candidate
	/// shorter than 3 letters, fully uppercase, or (in PK mode) having avoiditems text is marked
	/// used, which makes the loop draw again. The loop only ends on an unused eligible index, so
	/// the pool must still hold one.
	/// </summary>
	public bool GenItems(bool pk, int testnum) {
		//myoptions[0]中文字串的index，myoptions[1][2][3]英文字羣的index
		//myoptions[1][2][3]是錯誤答案選項，其中一個是對的，而且要和myoptions[0]的中文字串，塞到某一個pickeditems.optiontxt[]中。

		if (xitem < mypicknum-1 && xitem >= 0 ) {

            // Above 800 words the bool xused flag is used, so a word drawn once stays excluded for
            // every later test number; otherwise xtxused stores the test number, so a word can
            // return in a different test.
            if (myint > 800)
            {
                do
                {
                    j = UnityEngine.Random.Range(1, myint - 1);
                    if (pk == true && mydic.avoiditems[j] != string.Empty)
                    {
                        mydic.xused[j] = true;
                    }
                    if (mydic.engword[j].Length < 3 || mydic.engword[j] == mydic.engword[j].ToUpper())
                    { //必須>=3個字母才出來考試
						mydic.xused[j]=true;
                    }

                } while (mydic.xused[j] == true);
            }
            else
            {
                do {
                    j=UnityEngine.Random.Range(1,myint-1);
                    if (pk==true && mydic.avoiditems[j]!=string.Empty) {
                        mydic.xtxused[j]=testnum;
                    }
                    if (mydic.engword[j].Length < 3 || mydic.engword[j] == mydic.engword[j].ToUpper())
                    { //必須>=3個字母才出來考試
						mydic.xtxused[j]=testnum;
                    }

                } while (mydic.xtxused[j]==testnum);
            }
            // Both marks are set whichever branch ran, so either rule later treats this word as
            // taken.
            mydic.xused[j]=true;
            mydic.xtxused[j]=testnum;
            myoptions[0]=j;
            targetAvoidStr=mydic.avoiditems[j];

            // PK mode only picks the target. Otherwise three distinct distractors are drawn that
            // differ from the target and are not contained in targetAvoidStr; they are not marked
            // used and skip the length check.
            if (pk==false)	{

                do {
                    j=UnityEngine.Random.Range(1,myint-1);
                } while (myoptions[0]==j || targetAvoidStr.Contains(mydic.engword[j]));
                myoptions[1]=j;

                do {
                    j=UnityEngine.Random.Range(1,myint-1);
                } while (myoptions[0]==j || myoptions[1]==j || targetAvoidStr.Contains(mydic.engword[j]));
                myoptions[2]=j;

                do {
                    j=UnityEngine.Random.Range(1,myint-1);
                } while (myoptions[0]==j || myoptions[1]==j || myoptions[2]==j || targetAvoidStr.Contains(mydic.engword[j]));
                myoptions[3]=j;

                //4個選項隨機排列
                i=UnityEngine.Random.Range(1,5);
                // i is 1 to 4. For example, with i=2, slot 4 takes the distractor from slot 2 and
                // slot 2 takes the target, giving d1, target, d3, d2 in slots 1 to 4. With i=4,
                // slot 4 simply becomes the target.
                myoptions[4]=myoptions[i];
                myoptions[i]=myoptions[0];
                myoptions[5]=i;
            }
            xitem=xitem+1;
            return true;	
        } else {
            return false;
        }
	}

		
	/// <summary>
	/// Acts only after xEnd. Elapsed time is truncated to whole seconds: a limit of 600 with 123.7
	/// remaining stores 476. If 87 questions were tallied, 13 is added to row 1 so the column
	/// totals 100.
	/// </summary>
	public void EndofTestX(int tt) {
		if (xEnd) {			
			oxs[2,tt]=(int)(timeLimit[tt]-timeRemaining);
			if ((oxs[0,tt]+oxs[1,tt])!=(mypicknum-1)) {
				int xsub=(mypicknum-1)-(oxs[0,tt]+oxs[1,tt]);
				oxs[1,tt]+=xsub;
			}
		}
	}

	/// <summary>
	/// While running, the remaining time is formatted by HHFtimer.timeStr. After the end, the
	/// stored seconds become mm:ss, so 476 gives "07:56".
	/// </summary>
	public string CalTimeStr(HHFtimer xTimer,int ttnum) {
		if (!xEnd) {
			return StrTable[1]+xTimer.timeStr(timeRemaining);
		} else {
			int minu=oxs[2,ttnum]/60;
			int seco=oxs[2,ttnum]%60;
			return StrTable[2]+minu.ToString("00")+":"+seco.ToString("00");
		}
	}


	/// <summary>
	/// Reads the year from characters 0 to 3, the month from 5 and 6 and the day from 8 and 9,
	/// whatever separators the input uses; for example "yyyy-MM-dd" with "/" gives "yyyy/MM/dd".
	/// Any other separator returns an empty string, and input shorter than 10 characters makes
	/// Substring throw.
	/// </summary>
	public string ChangeDateFormat(string inputDate,string separator) {
		string changedString;
		switch (separator) {
		case "-":
			changedString=inputDate.Substring(0,4)+"-"+inputDate.Substring(5,2)+"-"+inputDate.Substring(8,2);
			break;
		case "/":
			changedString=inputDate.Substring(0,4)+"/"+inputDate.Substring(5,2)+"/"+inputDate.Substring(8,2);
			break;
		case "":
			changedString=inputDate.Substring(0,4)+inputDate.Substring(5,2)+inputDate.Substring(8,2);
			break;
		default:
			changedString="";
			break;
		}
		return changedString;
	}

	/// <summary>
	/// scale.x follows scale.y but is capped at 1: a 600-pixel screen gives 0.78125 for both, while
	/// 1080 gives y 1.40625 and x 1. myScreenW must hold a value before this runs, since pivotPoint
	/// is set to its horizontal middle at the top.
	/// </summary>
	public void AdjScale() {
		scale.y=Screen.height/baseH;
		if (scale.y>1.0f) {
			scale.x=1f;
		} else {
			scale.x=scale.y;
		}
		pivotPoint=new Vector2(myScreenW/2,0);

	}
	public static Vector2 pivotPoint;



	/// <summary>
	/// Each popup fills the middle two-thirds of the 1024x768 design area, starting at about
	/// (170.7, 128) with a size of about 682.7 by 512. Window ids 0, 1 and 2 differ, so the three
	/// popups can be open at the same time.
	/// </summary>
	public void myDrawYNWin() {
		GUI.Window(2,new Rect (baseW/6,baseH/6,baseW*2/3,baseH*2/3),DoWindow2,"");
	}

	public void myDrawWinMsg() {
		GUI.Window(1,new Rect (baseW/6,baseH/6,baseW*2/3,baseH*2/3),DoWindow1,"");
	}

	public void myDrawWin() {
		if (MydoWindow[0]||MydoWindow[1]||MydoWindow[2]||MydoWindow[3]||MydoWindow[4]) {
			
			GUI.Window(0,new Rect (baseW/6,baseH/6,baseW*2/3,baseH*2/3),DoWindow0,"");
		}
	}
	/// <summary>
	/// 5 matches none of the indexes 0 to 4 in ResetAllmyWin, so every MydoWindow entry is cleared.
	/// </summary>
	public void myCloseWin() {
		ResetAllmyWin(5);
	}
		
	/// <summary>
	/// If several flags are set, the last one checked wins; ResetAllmyWin normally leaves at most
	/// one set.
	/// </summary>
	public void DoWindow0 (int windowID) {
		string tmpStr="";
		GUIStyle xStyle=new GUIStyle();
		xStyle.normal.textColor=myBlue;
		xStyle.alignment=TextAnchor.UpperLeft;
		xStyle.fontSize=30;
		xStyle.wordWrap=true;
		if (MydoWindow[0]) {
			tmpStr=xtarget;
		}
		if (MydoWindow[1]) {
			tmpStr=xoopt1;
		} 
		if (MydoWindow[2]) {
			tmpStr=xoopt2;
		}
		if (MydoWindow[3]) {
			tmpStr=xoopt3;
		}
		if (MydoWindow[4]) {
			tmpStr=xoopt4;
		}
		GUI.Label(new Rect(5,10,580,700),tmpStr,xStyle);
	}

	/// <summary>
	/// Flips entry x and clears the others, so calling it twice with the same x opens that panel
	/// and then closes it.
	/// </summary>
	public void ResetAllmyWin(int x) {
		for (int i=0;i<5;i++) {
			if (i==x) {				
				MydoWindow[i]=!MydoWindow[i];
			} else {
				MydoWindow[i]=false;
			}
		}
	}



	/// <summary>
	/// The close button only clears MyMsgBox; the message text stays in myMsg.
	/// </summary>
	public void DoWindow1(int windowID) {
		GUIStyle xStyle=new GUIStyle();
		if (GUI.Button(new Rect(baseW*2/6-100,baseH*2/3-80,200,50),StrTable[0])) {  //Close
			MyMsgBox=false;
		}
		xStyle.normal.textColor=myBlue;
		xStyle.alignment=TextAnchor.MiddleCenter;
		xStyle.fontSize=28;
		xStyle.wordWrap=true;
		GUI.Label(new Rect(10,10,baseW*2/3-20,baseH*2/3-80),myMsg,xStyle);
	}

	/// <summary>
	/// MyYesBtn is cleared at the start of each GUI pass, so it reads true only in the pass where
	/// Yes was clicked. Either button clears MyYNdiag. The button x positions, about 127.6 and
	/// 405.1, split the spare width into thirds.
	/// </summary>
	public void DoWindow2(int windowID) {
		GUIStyle xStyle=new GUIStyle();
		MyYesBtn=false;
		if (GUI.Button(new Rect((baseW*2/3-300)/3,baseH*2/3-110,150,80),StrTable[156])) {  //Yes
			MyYesBtn=true;
			MyYNdiag=false;
		}
		if (GUI.Button(new Rect((baseW*2/3-300)*2/3+150,baseH*2/3-110,150,80),StrTable[157])) {  //No
			MyYesBtn=false;
			MyYNdiag=false;
		}

		xStyle.normal.textColor=myBlue;
		xStyle.alignment=TextAnchor.UpperLeft;
		xStyle.fontSize=32;
		xStyle.wordWrap=true;
		GUI.Label(new Rect(30,30,baseW*2/3-80,baseH*2/3-120),myMsg,xStyle);
	}

	/// <summary>
	/// Must run through StartCoroutine. It first posts email, online flag, checksum and server
	/// date; on error it clears WantToLogut and sets the network message. The second post is then
	/// made anyway if yusedQtyFlag is 0, and the flag is set to 1 whether or not that post
	/// succeeded, so it is sent at most once.
	/// </summary>
	public IEnumerator LoginOnline(string online) {
		WWWForm form3=new WWWForm();
		form3.AddField("email",stringOfEmail);
		form3.AddField("online",online);
		form3.AddField("chknum",checksum.ToString());
		form3.AddField("usedDate",myServerDate);
		WWW www3=new WWW(LogoutURL,form3);
		yield return www3;
		if (www3.error!=null) {
			WantToLogut=false;
			myMsg=StrTable[88];
		}
		www3.Dispose();

	  //save certData	
		if (yusedQtyFlag==0) {
		    WWWForm form4=new WWWForm();
			form4.AddField("xid", atxt1);
			form4.AddField("xQty", xusedQty);
		    WWW www4=new WWW(saveCertURL,form4);
		    yield return www4;
		    if (www4.error!=null) {
				myMsg=StrTable[88];
			}
		    www4.Dispose();
		    yusedQtyFlag=1;
		}
	}
	
	/// <summary>
	/// xusedQty is posted as xQty by LoginOnline; yusedQtyFlag at 0 means that post has not been
	/// made yet.
	/// </summary>
	public static int xusedQty=0;
	public static int yusedQtyFlag=0;

	/// <summary>
	/// Read by AdjScale to center pivotPoint.
	/// </summary>
	public static int myScreenW;
}
