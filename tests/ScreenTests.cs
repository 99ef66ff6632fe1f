/*
 * Tests that open each registered scene through Setup, set the pubvar state it reads, click its
 * buttons and toggles by caption or number, and check the screen text, the scene name and the
 * engine log. A scene outside the build shows up only as the report line Engine.Load writes, which
 * NotInBuild rebuilds. pubvar's fields are shared by all tests, so each test sets what it reads
 * and resets flags that would send another scene down a different path.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The screens as the player loads them, with the state that the login and test screens would leave.
public class ScreenTests {
	/// <summary>
	/// Must match Engine.Load's report word for word, or every log check fails.
	/// </summary>
	static string NotInBuild(string scene) { return "Scene '" + scene + "' is not in the build; the scene stays."; }

	static void Checked(params bool[] on) {
		// toggleTxt is indexed from 1, so on[0] is test 1; index 0 is left as it is.
		for (int i = 1; i <= 6; ++i) { pubvar.toggleTxt[i] = on[i-1]; }
	}

	// Each test's right count, the rest of a hundred wrong, and 60*i+5 seconds.
	static void Scores(params int[] right) {
		for (int i = 1; i <= 6; ++i) {
			// oxs[0,i] is the right count, oxs[1,i] the wrong count and oxs[2,i] the seconds; test
			// 3, for example, gets 185 s, shown as 03:05.
			pubvar.oxs[0,i] = right[i-1]; pubvar.oxs[1,i] = 100 - right[i-1]; pubvar.oxs[2,i] = 60 * i + 5;
		}
	}

	[Fact]
	public void SelecttestLevelTogglesCheckTheLowerOnes() {
		pubvar.PKAuth = null;
		pubvar.RanktoggleTxt[1] = pubvar.RanktoggleTxt[2] = pubvar.RanktoggleTxt[3] = true;
		Setup.Open("selecttestScene");
		// All three levels start checked. Unchecking 2000 and then 1700 leaves grade 5 with 1350
		// still checked; checking 2000 again gives grade 7 and checks 1700 with it.
		Setup.Click("2000 Words");
		Setup.Click("1700 Words");
		Assert.Equal(5, pubvar.myGrade);
		Assert.Contains("[x] 1350 Words", Engine.ScreenText);
		Setup.Click("2000 Words");
		Assert.Equal(7, pubvar.myGrade);
		Assert.Contains("[x] 1700 Words", Engine.ScreenText);
	}

	[Fact]
	public void SelecttestOkLoadsTheLevelsTableAndGoesToTheFirstCheckedTest() {
		pubvar.PKAuth = null;
		pubvar.RanktoggleTxt[1] = pubvar.RanktoggleTxt[2] = true; pubvar.RanktoggleTxt[3] = false;
		// myint is set to 1 and the saved choice removed, so the scene starts with no words and no
		// stored selection.
		pubvar.myint = 1;
		Engine.Prefs.Remove("tstopts");
		Setup.Open("selecttestScene");
		Setup.Click(pubvar.testTitles[1]);
		Setup.Click("OK");
		Assert.Equal(NotInBuild("t2Scene"), Setup.LastLog());
		// With levels 1 and 2 checked, the loaded table's highest rank is 6.
		Assert.Equal(6, pubvar.mydic.rankx.Skip(1).Take(pubvar.myint - 1).Max());
		for (int i = 2; i <= 6; ++i) { Setup.Click(pubvar.testTitles[i]); }
		int logged = Engine.Log.Count;
		// After tests 2 to 6 are clicked as well, OK neither logs a scene nor leaves this one.
		Setup.Click("OK");
		Assert.Equal(logged, Engine.Log.Count);
		Assert.Equal("selecttestScene", Engine.SceneName);
		Setup.Click(pubvar.testTitles[3]);
		Setup.Click(pubvar.StrTable[33]);
		Assert.Equal("x001000", Engine.Prefs["tstopts"]);
		Assert.Equal("CopyrightScene", Engine.SceneName);
		Setup.Open("selecttestScene");
		Assert.Contains("[2] [ ] " + pubvar.testTitles[2] + "\n[3] [x] " + pubvar.testTitles[3] + "\n", Engine.ScreenText);
	}

	[Fact]
	public void SelecttestWithPkAuthShowsOnlyThePkButton() {
		// With PKAuth set, the test toggles are not drawn. PKAuth is cleared right after the click
		// so later tests see it unset; a myint above 100 shows the words were loaded.
		pubvar.PKAuth = "p";
		pubvar.myint = 1;
		Setup.Open("selecttestScene");
		Assert.DoesNotContain(pubvar.testTitles[1], Engine.ScreenText);
		Setup.Click("PK測驗(全部)");
		pubvar.PKAuth = null;
		Assert.Equal(NotInBuild("PKScene"), Setup.LastLog());
		Assert.True(pubvar.myint > 100);
	}

	[Fact]
	public void ConfirmShowsOkOnlyOnceTickedAndBackGoesToMainScene() {
		pubvar.stringOfEmail = "amy@mail.tw"; pubvar.atxt3 = "12345";
		// OK is hidden until the StrTable[174] toggle is ticked and then leads to selecttestScene;
		// the back button leads to MainScene.
		Setup.Open("ConfirmScene");
		Assert.Contains("1:Email:amy@mail.tw\n2:考生身份證末5碼:12345", Engine.ScreenText);
		Assert.DoesNotContain("] OK", Engine.ScreenText);
		Setup.Click(pubvar.StrTable[0]);
		Assert.Equal(NotInBuild("MainScene"), Setup.LastLog());
		Setup.Click(pubvar.StrTable[174]);
		Setup.Click("OK");
		Assert.Equal("selecttestScene", Engine.SceneName);
	}

	[Fact]
	public void CopyrightShowsTheYearAndBackFollowsTheLogin() {
		// LoginSuccessFlag decides where back goes: 0 to MainScene, 1 to selecttestScene. It is
		// put back to 0 at the end for later tests.
		pubvar.LoginSuccessFlag = 0;
		Setup.Open("CopyrightScene");
		Assert.Contains("Copyright © 2013~2019 All rights reserved.", Engine.ScreenText);
		Setup.Click(pubvar.StrTable[0]);
		Assert.Equal(NotInBuild("MainScene"), Setup.LastLog());
		pubvar.LoginSuccessFlag = 1;
		Setup.Click(pubvar.StrTable[0]);
		Assert.Equal("selecttestScene", Engine.SceneName);
		pubvar.LoginSuccessFlag = 0;
	}

	[Fact]
	public void CopyrightQuitEndsTheProgramWhenLoggedOut() {
		pubvar.LoginSuccessFlag = 0;
		Setup.Open("CopyrightScene");
		// Once logged out, this button quits, and Engine.Stopped turns true because no script
		// cancels the quit.
		Setup.Click(pubvar.StrTable[33]);
		Assert.True(Engine.Stopped);
	}

	[Fact]
	public void FinalScoreShowsEachTestsScoreTimeAndPassAndTheTotals() {
		pubvar.upLoadFlag = false; pubvar.xmode = 0;
		Checked(true, true, true, true, true, false);
		Scores(40, 69, 70, 0, 80, 0);
		// Test 4 has only 70 answers, so it counts as unfinished with 0. The totals cover the
		// checked tests 1 to 5: 40 + 69 + 70 + 0 + 80 = 259 points, and 65 + 125 + 185 + 245 + 305
		// = 925 s, or 15:25. Test 1 passes at 40, the others need 70.
		pubvar.oxs[0,4] = 50; pubvar.oxs[1,4] = 20;
		Setup.Open("FinalScoreScene");
		string s = Engine.ScreenText;
		Assert.Contains("測驗1成績: 40分(滿分100分)，使用時間:01:05 通過", s);
		Assert.Contains("測驗2成績: 69分(滿分100分)，使用時間:02:05 未通過", s);
		Assert.Contains("測驗3成績: 70分(滿分100分)，使用時間:03:05 通過", s);
		Assert.Contains("測驗4沒做完100題，成績:0，使用時間:04:05", s);
		Assert.Contains("測驗6沒有選取。", s);
		Assert.Contains("總成績:259分(滿分600分)\n總使用時間:15:25", s);
		Assert.DoesNotContain("恭喜", s);
	}

	[Fact]
	public void FinalScoreCertificateNeedsTestsTwoToSixPassed() {
		pubvar.upLoadFlag = false; pubvar.xmode = 0;
		Checked(true, true, true, true, true, true);
		// With tests 2 to 6 at 70, the spelling message needs test 1 at 40; at 39 a shorter
		// congratulation shows, and a 69 among tests 2 to 6 gives none.
		Scores(40, 70, 70, 70, 70, 70);
		Setup.Open("FinalScoreScene");
		Assert.Contains("恭喜您通過拼寫(Spelling)能力檢測!!", Engine.ScreenText);
		Scores(39, 70, 70, 70, 70, 70);
		Setup.Open("FinalScoreScene");
		Assert.Contains("恭喜您通過能力檢測!!", Engine.ScreenText);
		Scores(40, 70, 70, 70, 70, 69);
		Setup.Open("FinalScoreScene");
		Assert.DoesNotContain("恭喜", Engine.ScreenText);
	}

	[Fact]
	public void FinalScoreButtons() {
		// anaFlag draws the StrTable[66] button to anasel. Back goes to ReConfirmScene when xmode
		// is 2 and to selecttestScene when it is 0, clearing test 1's counts and oxs[0,0].
		pubvar.upLoadFlag = false; pubvar.xmode = 0; pubvar.anaFlag = true;
		Checked(true, true, true, true, true, true);
		Scores(40, 70, 70, 70, 70, 70);
		Setup.Open("FinalScoreScene");
		Setup.Click(pubvar.StrTable[66]);
		Assert.Equal("anasel", Engine.SceneName);
		pubvar.anaFlag = false;
		Setup.Open("FinalScoreScene");
		Assert.DoesNotContain(pubvar.StrTable[66], Engine.ScreenText);
		pubvar.xmode = 2;
		Setup.Click(pubvar.StrTable[0]);
		Assert.Equal(NotInBuild("ReConfirmScene"), Setup.LastLog());
		pubvar.xmode = 0;
		Setup.Click(pubvar.StrTable[0]);
		Assert.Equal("selecttestScene", Engine.SceneName);
		Assert.Equal(0, pubvar.oxs[0,1] + pubvar.oxs[1,1] + pubvar.oxs[2,1] + pubvar.oxs[0,0]);
	}

	[Fact]
	public void AnaSelGreysUncheckedTestsAndBackAsksYesOrNo() {
		// Test 2 is unchecked, so its button shows StrTable[169] in grey and a click on it logs
		// nothing, while test 1 opens anaT1. Back asks StrTable[168]: no closes the question, yes
		// goes to selecttestScene.
		Checked(true, false, true, true, true, true);
		Setup.Open("anasel");
		Assert.Contains("[1] " + pubvar.testTitles[1] + "\n[2] " + pubvar.StrTable[169] + " (grey)\n[3] " + pubvar.testTitles[3] + "\n", Engine.ScreenText);
		int logged = Engine.Log.Count;
		Setup.Click("2");
		Assert.Equal(logged, Engine.Log.Count);
		Setup.Click("1");
		Assert.Equal(NotInBuild("anaT1"), Setup.LastLog());
		Setup.Click(pubvar.StrTable[0]);
		Assert.Contains(pubvar.StrTable[168], Engine.ScreenText);
		Setup.Click(pubvar.StrTable[157]);
		Assert.DoesNotContain(pubvar.StrTable[168], Engine.ScreenText);
		Setup.Click(pubvar.StrTable[0]);
		Setup.Click(pubvar.StrTable[156]);
		Assert.Equal("selecttestScene", Engine.SceneName);
	}
}
