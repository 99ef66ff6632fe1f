/*
 * Unit tests for pubvar's shared state and helpers: loading the word table up to a level,
 * generating quiz items, marking answers, timing, moving between items and tests, message windows
 * and small text helpers. pubvar's fields are reached through the type, so they are static and
 * carry over from test to test, and each test sets the fields it reads. Drawing is checked through
 * Engine.Gui, which runs one GUI pass and returns the screen text, and through Engine.Drawing,
 * which keeps each drawn label's or control's text with its tags.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PubvarTests {
	pubvar p = new pubvar();

	/// <summary>
	/// Reads dic2.txt from the path pubvar itself uses, one row per line split on tabs, so the
	/// expected rows come from the file; column 1 is compared as the rank.
	/// </summary>
	static string[][] Table() {
		return File.ReadAllLines(new pubvar().pathForDocumentsFile("dic2.txt")).Select(r => r.Split('\t')).ToArray();
	}

	/// <summary>
	/// Loads a grade's words with initMydic(2), clears the picks and sets xitem to 0, which is the
	/// state the GenItems tests start from.
	/// </summary>
	void LoadLevel(int grade) {
		pubvar.myGrade = grade;
		p.initMydic(2);
		p.InitMyPick();
		pubvar.xitem = 0;
	}

	[Fact]
	public void InitMydicLoadsTheLevelAndBelowAndMyintFollows() {
		// Only the middle level is checked, so RankSelection(3) picks grade 6, and initMydic then
		// loads the rows ranked 6 or lower.
		pubvar.RanktoggleTxt[1] = false; pubvar.RanktoggleTxt[2] = true; pubvar.RanktoggleTxt[3] = false;
		p.RankSelection(3);
		p.initMydic(2);
		string[][] rows = Table().Where(f => int.Parse(f[1]) <= 6).ToArray();
		Assert.Equal(6, pubvar.myGrade);
		// The table is filled from index 1, so myint is one past the last loaded row: with
		// rows.Length rows it equals rows.Length + 1.
		Assert.Equal(rows.Length + 1, pubvar.myint);
		for (int i = 1; i < pubvar.myint; ++i) {
			Assert.Equal(rows[i-1][3], pubvar.mydic.engword[i]);
			Assert.Equal(rows[i-1][6], pubvar.mydic.avoiditems[i]);
			Assert.True(pubvar.mydic.rankx[i] <= 6);
		}
		Assert.Equal(string.Empty, pubvar.mydic.fn[1]);
	}

	[Fact]
	public void GenItemsGivesAHundredDistinctTargetsWithFourOptions() {
		LoadLevel(5);
		var targets = new System.Collections.Generic.HashSet<int>();
		// Each call makes the next item: myoptions[0] is the target, which must be new, below
		// myint, of rank 5 or lower, at least three letters long and not all capitals.
		// myoptions[1..4] are four distinct choices, and myoptions[5] is the target's place among
		// them. No wrong choice may be a word from the target's avoid list.
		for (int n = 0; n < 100; ++n) {
			Assert.True(p.GenItems(false, 2));
			int t = pubvar.myoptions[0];
			string word = pubvar.mydic.engword[t];
			Assert.True(targets.Add(t));
			Assert.True(t < pubvar.myint && pubvar.mydic.rankx[t] <= 5);
			Assert.True(word.Length >= 3 && word != word.ToUpper());
			int[] options = pubvar.myoptions.Skip(1).Take(4).ToArray();
			Assert.Equal(4, options.Distinct().Count());
			Assert.Equal(t, pubvar.myoptions[pubvar.myoptions[5]]);
			Assert.DoesNotContain(options, o => o != t && pubvar.mydic.avoiditems[t].Contains(pubvar.mydic.engword[o]));
		}
		// After a hundred items xitem is 100, and a further call returns false.
		Assert.Equal(100, pubvar.xitem);
		Assert.False(p.GenItems(false, 2));
	}

	[Fact]
	public void GenItemsInPkNeverTargetsAWordWithAvoidItems() {
		LoadLevel(7);
		// In PK mode, the first argument true, every target has an empty avoid list.
		for (int n = 0; n < 100; ++n) {
			Assert.True(p.GenItems(true, 1));
			Assert.Equal(string.Empty, pubvar.mydic.avoiditems[pubvar.myoptions[0]]);
		}
	}

	// The answer line that rightAndwrong draws for test 1, with its tags.
	static string Answer(string word, string answer, bool right) {
		pubvar.xoopt1 = word;
		pubvar.mypick.youranswer[7] = answer;
		pubvar.mypick.rightwrong[7] = right;
		// rightAndwrong is drawn inside Engine.Gui so that its lines land in Engine.Drawing; the
		// last entry is the answer line.
		Engine.Gui(() => pubvar.rightAndwrong(0, 0, 1, 7, new GUIStyle()));
		// Text keeps the color tags that Caption strips.
		return Engine.Drawing.Last().Text;
	}

	[Fact]
	public void RightAndwrongMarksTheWrongAnswerRedFromItsFirstDifferingLetter() {
		// The answer is kept up to the first letter that differs from the word, and the rest is
		// red: 'horse' against 'house' reddens 'rse'. A shorter prefix such as 'hou' has no red
		// part. Letters past the word's end are red, and a space among them shows as '@'. A right
		// answer is wholly blue.
		string mine = pubvar.StrTable[51];
		Assert.Equal(mine + "ho<color=red>rse</color>", Answer("house", "horse", false));
		Assert.Equal(mine + "ho<color=red>r</color>", Answer("house", "hor", false));
		Assert.Equal(mine + "hou", Answer("house", "hou", false));
		Assert.Equal(mine + "ho<color=red>arse</color>", Answer("house", "hoarse", false));
		Assert.Equal(mine + "house<color=red>s</color>", Answer("house", "houses", false));
		Assert.Equal(mine + "house<color=red>@s</color>", Answer("house", "house s", false));
		Assert.Equal(mine + "<color=blue>house</color>", Answer("house", "house", true));
		Assert.Contains(pubvar.StrTable[50] + "house", Engine.ScreenText);
	}

	[Fact]
	public void RightAndwrongForOtherTestsAndUnansweredAndShowRightWrong() {
		// Item 8 of test 2 is wrong, 3 against 12, and item 9 has no answer. Only two entries are
		// drawn, so the unanswered item draws nothing. The second screen line is showRightWrong's
		// count: oxs[0,2] right, oxs[1,2] wrong, item xitem.
		pubvar.mypick.tx[8] = 12;
		pubvar.mypick.youranswer[8] = "3";
		pubvar.mypick.rightwrong[8] = false;
		pubvar.mypick.youranswer[9] = null;
		pubvar.oxs[0,2] = 3; pubvar.oxs[1,2] = 2; pubvar.xitem = 5;
		string screen = Engine.Gui(() => {
			pubvar.rightAndwrong(0, 0, 2, 8, new GUIStyle());
			pubvar.rightAndwrong(0, 0, 2, 9, new GUIStyle());
			p.showRightWrong(0, 0, 2, new GUIStyle());
		});
		Assert.Equal(2, Engine.Drawing.Count);
		Assert.Equal("本題答錯。答案是:12, 您的回答是:3", Engine.Drawing[0].Caption);
		Assert.EndsWith("<color=red>3</color>", Engine.Drawing[0].Text);
		Assert.Equal("對:3題  錯:2題  第5題", screen.Split('\n')[1]);
	}

	[Fact]
	public void EndofTestXAndCalTimeStrCountTimeAndUnansweredItems() {
		HHFtimer timer = new HHFtimer();
		// Of test 2's hundred items, 60 are right and 10 wrong. While xEnd is false, EndofTestX
		// leaves the time at 0 and CalTimeStr shows the time left: 530.4 s as 08:50. Once xEnd is
		// true, 69 s spent is stored (01:09), and the 30 unanswered items join the wrong count: 10
		// + 30 = 40.
		pubvar.oxs[0,2] = 60; pubvar.oxs[1,2] = 10; pubvar.oxs[2,2] = 0;
		pubvar.timeRemaining = 530.4f;
		pubvar.xEnd = false;
		p.EndofTestX(2);
		Assert.Equal(0, pubvar.oxs[2,2]);
		Assert.Equal("本測驗餘時:08:50", p.CalTimeStr(timer, 2));
		pubvar.xEnd = true;
		p.EndofTestX(2);
		Assert.Equal(69, pubvar.oxs[2,2]);
		Assert.Equal(40, pubvar.oxs[1,2]);
		Assert.Equal("本測驗耗時:01:09", p.CalTimeStr(timer, 2));
	}

	[Fact]
	public void CngBtnTxtAndJmpNxtTstScnGoToTheNextCheckedTestElseTheFinalScore() {
		Setup.Open("anasel");
		// Index 0 and tests 1, 2 and 4 are on. With xEnd false, CngBtnTxt gives StrTable[41]. Once
		// ended, test 2, with test 4 still to come, gets StrTable[42], and tests 4 and 6, with no
		// checked test after them, get StrTable[43].
		bool[] on = { true, true, true, false, true, false, false };
		on.CopyTo(pubvar.toggleTxt, 0);
		pubvar.MyMsgBox = false;
		pubvar.xEnd = false;
		Assert.Equal(pubvar.StrTable[41], p.CngBtnTxt(2));
		p.JmpNxtTstScn(2, new GUIStyle());
		pubvar.xEnd = true;
		Assert.Equal(pubvar.StrTable[42], p.CngBtnTxt(2));
		Assert.Equal(pubvar.StrTable[43], p.CngBtnTxt(4));
		Assert.Equal(pubvar.StrTable[43], p.CngBtnTxt(6));
		// From test 2 the jump aims at t4Scene, which is not registered, and the log shows that
		// only after Setup.Run.
		p.JmpNxtTstScn(2, new GUIStyle());
		Setup.Run();
		Assert.Equal("Scene 't4Scene' is not in the build; the scene stays.", Setup.LastLog());
		pubvar.xEnd = false;
		// With xEnd false the jump follows the yes answer MyYesBtn and clears it; with test 4
		// unchecked, no test follows 2, so it goes to FinalScoreScene.
		pubvar.MyYesBtn = true;
		pubvar.toggleTxt[4] = false;
		p.JmpNxtTstScn(2, new GUIStyle());
		Assert.False(pubvar.MyYesBtn);
		Setup.Run();
		Assert.Equal("FinalScoreScene", Engine.SceneName);
	}

	[Fact]
	public void MoveNxtPreInErrorsOnlyModeStopsBesideTheNextWrongItem() {
		p.InitMyPick();
		// Items 3 and 7 of block b are the only wrong ones; in errors-only mode xitem moves from 5
		// to 4 back and to 6 forward, and with the mode off it stays at 5.
		int b = 2 * pubvar.mypicknum;
		for (int i = 1; i <= 100; ++i) { pubvar.mypick.rightwrong[b + i] = i != 3 && i != 7; }
		pubvar.xitem = 5; p.moveNxtPre(-1, true, b);
		Assert.Equal(4, pubvar.xitem);
		pubvar.xitem = 5; p.moveNxtPre(1, true, b);
		Assert.Equal(6, pubvar.xitem);
		pubvar.xitem = 3; p.moveNxtPre(-1, true, b);
		Assert.Equal(4, pubvar.xitem);
		pubvar.xitem = 9; p.moveNxtPre(1, true, b);
		Assert.Equal(8, pubvar.xitem);
		pubvar.xitem = 5; p.moveNxtPre(1, false, b);
		Assert.Equal(5, pubvar.xitem);
	}

	[Fact]
	public void InitMyPickClearsEveryTestBlockAndTheUsedMarks() {
		LoadLevel(5);
		// mypick holds six blocks of mypicknum entries, so last is the final slot of the sixth; it
		// and the used marks at both ends of the loaded words are set, and InitMyPick must clear
		// them all.
		int last = 6 * pubvar.mypicknum - 1;
		pubvar.mypick.youranswer[last] = "x"; pubvar.mypick.rightwrong[last] = true; pubvar.mypick.myopt4num[last] = 3;
		pubvar.mydic.xused[1] = true; pubvar.mydic.xtxused[pubvar.myint - 1] = 2;
		p.InitMyPick();
		Assert.Null(pubvar.mypick.youranswer[last]);
		Assert.False(pubvar.mypick.rightwrong[last]);
		Assert.Equal(0, pubvar.mypick.myopt4num[last]);
		Assert.False(pubvar.mydic.xused[1]);
		Assert.Equal(0, pubvar.mydic.xtxused[pubvar.myint - 1]);
	}

	[Fact]
	public void MessageWindowsShowTheOptionCloseAndAnswerYesOrNo() {
		pubvar.xoopt2 = "second option";
		// ResetAllmyWin(2) opens the window that shows xoopt2; after myCloseWin a pass draws
		// nothing.
		p.ResetAllmyWin(2);
		Assert.Contains("second option", Engine.Gui(p.myDrawWin));
		p.myCloseWin();
		Assert.Equal(string.Empty, Engine.Gui(p.myDrawWin));
		pubvar.myMsg = "Sure?";
		pubvar.MyYNdiag = true;
		Assert.Contains("Sure?", Engine.Gui(p.myDrawYNWin));
		Assert.True(pubvar.MyYNdiag);
		// Engine.Click acts only in the next GUI pass, so each click is followed by a pass of the
		// yes/no window; StrTable[156] answers yes, StrTable[157] no, and both close the dialog.
		Engine.Click(pubvar.StrTable[156]);
		Engine.Gui(p.myDrawYNWin);
		Assert.True(pubvar.MyYesBtn);
		Assert.False(pubvar.MyYNdiag);
		pubvar.MyYNdiag = true;
		Engine.Click(pubvar.StrTable[157]);
		Engine.Gui(p.myDrawYNWin);
		Assert.False(pubvar.MyYesBtn);
		Assert.False(pubvar.MyYNdiag);
	}

	[Fact]
	public void ChkEmailFlagsTheBadForms() {
		// chkEmail returns true for a bad address. The listed forms cover a space, a missing or
		// doubled @, a dot beside @ or at either end, two dots in a row, and a domain with no dot.
		Assert.False(p.chkEmail("amy.lin@mail.example.tw"));
		foreach (string bad in new string[] { "", "amy lin@mail.tw", "amy@mailtw", "amymail.tw", "@mail.tw", ".amy@mail.tw",
			"amy.@mail.tw", "amy@.mail.tw", "amy@@mail.tw", "amy..lin@mail.tw", "amy@mail.tw.", "amy@x@mail.tw", "amy.lin@mail" }) {
			Assert.True(p.chkEmail(bad), bad);
		}
	}

	[Fact]
	public void RankSelectionTakesTheHighestCheckedLevelElseTheFirst() {
		// Levels 1 to 3 give grades 5 to 7. The highest checked level wins and every level below
		// it gets checked; with none checked, level 1 is checked and grade 5 taken.
		pubvar.RanktoggleTxt[1] = false; pubvar.RanktoggleTxt[2] = false; pubvar.RanktoggleTxt[3] = true;
		p.RankSelection(3);
		Assert.Equal(7, pubvar.myGrade);
		Assert.Equal("2000 Words", pubvar.selectRankName);
		Assert.True(pubvar.RanktoggleTxt[1] && pubvar.RanktoggleTxt[2]);
		pubvar.RanktoggleTxt[1] = false; pubvar.RanktoggleTxt[2] = false; pubvar.RanktoggleTxt[3] = false;
		p.RankSelection(3);
		Assert.Equal(5, pubvar.myGrade);
		Assert.True(pubvar.RanktoggleTxt[1]);
	}

	[Fact]
	public void FullNameFollowsTheFormatAndChangeDateFormatTheSeparator() {
		// Names come out in capitals. Format 0 is first then last; 1 is last, first with the
		// Chinese name on a new line; 2 is last then first; an unknown format such as 9 falls back
		// to 0. ChangeDateFormat swaps the separator for -, / or none, and returns an empty string
		// for '.'.
		pubvar.myEngFirstNm = "Mei"; pubvar.myEngLastNm = "Chen"; pubvar.myUserName = "陳美";
		pubvar.myNmFmt = "0"; Assert.Equal("MEI CHEN 陳美", pubvar.FullName(0));
		pubvar.myNmFmt = "1"; Assert.Equal("CHEN, MEI\n陳美", pubvar.FullName(1));
		pubvar.myNmFmt = "2"; Assert.Equal("CHEN MEI 陳美", pubvar.FullName(0));
		pubvar.myNmFmt = "9"; Assert.Equal("MEI CHEN 陳美", pubvar.FullName(0));
		Assert.Equal("2019-12-13", p.ChangeDateFormat("2019/12/13", "-"));
		Assert.Equal("2019/12/13", p.ChangeDateFormat("2019-12-13", "/"));
		Assert.Equal("20191213", p.ChangeDateFormat("2019-12-13", ""));
		Assert.Equal("", p.ChangeDateFormat("2019-12-13", "."));
	}

	[Fact]
	public void TimerCountsDownToZeroThenStops() {
		HHFtimer timer = new HHFtimer();
		// timeStr drops the fraction and does not cap the minutes: 125.7 s is 02:05 and 6000 s is
		// 100:00.
		Assert.Equal("02:05", timer.timeStr(125.7f));
		Assert.Equal("100:00", timer.timeStr(6000));
		pubvar.timeRemaining = 0.05f;
		// Engine.Start clears Stopped, which an earlier test may have left set, since Engine.Frame
		// does nothing while stopped.
		Engine.Start("timer");
		Assert.False(timer.TestXOver());
		// Frames run at least 5 ms apart so each gets a nonzero deltaTime; the 200-frame bound
		// ends the loop even if the time never runs out.
		for (int n = 0; n < 200 && !timer.TestXOver(); ++n) {
			System.Threading.Thread.Sleep(5);
			Engine.Frame();
		}
		Assert.True(timer.TestXOver());
		// Once the time is over, a further frame must not lower timeRemaining.
		float left = pubvar.timeRemaining;
		System.Threading.Thread.Sleep(5);
		Engine.Frame();
		Assert.Equal(left, pubvar.timeRemaining);
	}
}
