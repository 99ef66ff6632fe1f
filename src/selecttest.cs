/*
 * Drives the test selection screen. Start resets the score counters and answer table and restores
 * the six test toggles from the "tstopts" preference. Each OnGUI pass draws the titles, then
 * either the test and rank toggles with a start button, or, when PKAuth is "p", one button to
 * PKScene. Starting loads dictionary 2 into mydic before the first ticked test scene opens. The
 * toggles are saved as "x" plus one digit per test, with the placeholder character keeping string
 * positions equal to toggle indices 1 to 6.
 */
using UnityEngine; 
public class selecttest: MonoBehaviour {
  
/// <summary>
/// The default ticks all six tests.
/// </summary>
string mytstopts = "x111111" ;

/// <summary>
/// Used only for pubvar instance methods. Shared state is read through pubvar's static fields.
/// </summary>
pubvar shared = new pubvar();
GUIStyle guiStyle = new GUIStyle() ;
GUIStyle guiSty2 = new GUIStyle() ;
GUIStyle guiSty3 = new GUIStyle();

GUIStyle guiSty4 = new GUIStyle();
public GUISkin testGUIskin;
public Texture2D specIcon;
public Texture2D p2Texture;

void Start () {
 pubvar.myScreenW = Screen.width;
 shared.AdjScale();
 StartCoroutine(shared.LoginOnline(pubvar.numOnLine.ToString()));


// Clears rows 0 to 2 of oxs for columns 0 to 6.
for (int i=0; i <=6; ++i){
	pubvar.oxs[0,i] = 0; pubvar.oxs[1,i] = 0; pubvar.oxs[2,i] = 0;
}
shared.InitMyPick();

  
  mytstopts = PlayerPrefs.GetString("tstopts");
  // A missing key returns an empty string, so it falls back to the default with every test on.
  if (mytstopts.Length < 6) { mytstopts = "x111111" ; }
  determineOpts ();
  
  } //void Start ()
void OnApplicationQuit() {
Application.CancelQuit();
} //void OnApplicationQuit() { 
void Update(){}
void Awake ()
{
}

void OnGUI (){
  // Every Rect below is in base coordinates and is scaled to the screen here.
  GUIUtility.ScaleAroundPivot( pubvar.scale, pubvar.pivotPoint );
  GUI.skin = testGUIskin;
  GUI.DrawTexture(new Rect(0,0,pubvar.baseW,pubvar.baseH), p2Texture);
  GUI.DrawTexture(new Rect(910, 70, 60, 60), specIcon);
  
  guiStyle.alignment = TextAnchor.MiddleCenter;
  guiStyle.fontSize = 28;
  guiStyle.wordWrap = false;
   guiStyle.normal.textColor = pubvar.myBlue;
  GUI.Label(new Rect(250, 55, 600, 40), pubvar.myTitle+pubvar.StrTable[57]+"\n"+pubvar.myTitle2, guiStyle);
  guiStyle.alignment = TextAnchor.MiddleLeft;
  guiStyle.fontSize = 36;
  GUI.Label(new Rect(450, 105, 550, 40), pubvar.StrTable[31], guiStyle);

  // This is the skin's own toggle style object, so setting its font size changes the skin's toggle
  // style.
  guiSty2 = GUI.skin.toggle;
  guiSty2.fontSize = 48;
   guiSty2.normal.textColor = pubvar.myBlue;
  guiSty2.hover.textColor = pubvar.mycolor6;

  guiSty3 = GUI.skin.button;
  guiSty3.fontSize = 32;
  guiSty4.alignment = TextAnchor.MiddleLeft;
  guiSty4.fontSize = 28;
  guiSty4.wordWrap = false;
   guiSty4.normal.textColor = pubvar.myBlue;
  if (pubvar.PKAuth != "p") {
  GUI.Label(new Rect(55, 165, 300, 40),pubvar.StrTable[195] , guiSty4);
  GUI.Label(new Rect(380, 165, 300, 40), pubvar.StrTable[196], guiSty4);
    pubvar.toggleTxt[1] = GUI.Toggle(new Rect(470, 215, 40, 40), pubvar.toggleTxt[1],pubvar.testTitles[1],testGUIskin.customStyles[0]);
    pubvar.toggleTxt[2] = GUI.Toggle(new Rect(470, 278, 40, 40), pubvar.toggleTxt[2],pubvar.testTitles[2],testGUIskin.customStyles[0]);
    pubvar.toggleTxt[3] = GUI.Toggle(new Rect(470, 339, 40, 40), pubvar.toggleTxt[3],pubvar.testTitles[3],testGUIskin.customStyles[0]);
    pubvar.toggleTxt[4] = GUI.Toggle(new Rect(470, 400, 40, 40), pubvar.toggleTxt[4],pubvar.testTitles[4],testGUIskin.customStyles[0]);
    pubvar.toggleTxt[5] = GUI.Toggle(new Rect(470, 462, 40, 40), pubvar.toggleTxt[5],pubvar.testTitles[5],testGUIskin.customStyles[0]);
    pubvar.toggleTxt[6] = GUI.Toggle(new Rect(470, 524, 40, 40), pubvar.toggleTxt[6],pubvar.testTitles[6],testGUIskin.customStyles[0]);
    pubvar.RanktoggleTxt[1] = GUI.Toggle(new Rect(60, 210, 40, 40), pubvar.RanktoggleTxt[1],pubvar.RanktestTitles[1],testGUIskin.customStyles[0]);
    pubvar.RanktoggleTxt[2] = GUI.Toggle(new Rect(60, 270, 40, 40), pubvar.RanktoggleTxt[2],pubvar.RanktestTitles[2],testGUIskin.customStyles[0]);
    pubvar.RanktoggleTxt[3] = GUI.Toggle(new Rect(60, 330, 40, 40), pubvar.RanktoggleTxt[3],pubvar.RanktestTitles[3],testGUIskin.customStyles[0]);
    // Runs every frame after the rank toggles are read. Ticking a higher rank immediately ticks
    // the lower ones.
    shared.RankSelection(3);
    
    
    // The dictionary must be loaded before the jump so the test scenes find mydic filled.
    if (GUI.Button(new Rect(208,625, 200, 50), pubvar.StrTable[32], guiSty3)) {
      shared.initMydic(2);
      JumpForward1();
    }
  }
    else
  if (GUI.Button(new Rect(pubvar.myScreenW/4,  170,  pubvar.myScreenW/2, 50), pubvar.testTitles[0]+pubvar.StrTable[152], guiSty3)) {
      shared.initMydic(2);
      Application.LoadLevel("PKScene" );
  }
  
  if (GUI.Button(new Rect(616,625, 200, 50), pubvar.StrTable[33], guiSty3)) {
                PlayerPrefs.SetString("tstopts", OutOpts());
   Application.LoadLevel("CopyrightScene");
  }
  pubvar.LowTitle2(guiStyle);
//------------------------------------------------------
}  //void OnGUI ()
//-----------------------------------------------------------
void determineOpts(){
  for (int i=1; i<=6; ++i){
    // A '0' unticks a test and any other character ticks it. The string must be at least seven
    // characters long.
    if (mytstopts[i] == '0'){ pubvar.toggleTxt[i] = false;}
    else {pubvar.toggleTxt[i] = true;}
  }
}
//-----------------------------------------------------------
string OutOpts(){
  string myopts = "x";
  for (int i=1; i<=6; ++i){
    if (pubvar.toggleTxt[i] == false){ myopts = myopts+"0";}
    else {myopts = myopts+"1";}
  }
  return myopts;
}
//-----------------------------------------------------------
void JumpForward1(){
   PlayerPrefs.SetString ("tstopts" , OutOpts() );
   // Opens the first ticked test in order 1 to 6. With none ticked, the screen stays.
   if (pubvar.toggleTxt[1]){  Application.LoadLevel("t1Scene");}
    else
   if (pubvar.toggleTxt[2]){  Application.LoadLevel("t2Scene");}
    else
   if (pubvar.toggleTxt[3]){  Application.LoadLevel("t3Scene");}
    else
   if (pubvar.toggleTxt[4]){  Application.LoadLevel("t4Scene");}
    else
   if (pubvar.toggleTxt[5]){  Application.LoadLevel("t5Scene");}
    else
   if (pubvar.toggleTxt[6]){  Application.LoadLevel("t6Scene");}
   else {}
}
//---------------------------------------------------------------

}// public class selecttest: MonoBehaviour {
