/*
 * Drives the program's scenes against a local score server that each test starts through
 * Setup.Server, and checks both what the server recorded and what the screen shows. Passed fills
 * pubvar with the state of a finished test, and LastScore runs getLastScore to its end. Tests
 * without a server check how the program behaves when nothing answers at the port.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The jobs that talk to the server's replacement, with the login state that the login screen would leave.
public class ServerTests {
	const string Email = "amy@mail.tw";

	static void Passed(string permit) {
		pubvar.upLoadFlag = true; pubvar.xmode = 0; pubvar.myPermit_ID = permit; pubvar.myGrade = 5;
		for (int i = 1; i <= 6; ++i) {
			pubvar.toggleTxt[i] = true;
			// Row 0 holds 70 + i, so i = 1..6 gives 71..76, the scores the upload and read-back
			// tests expect.
			pubvar.oxs[0,i] = 70 + i; pubvar.oxs[1,i] = 30 - i; pubvar.oxs[2,i] = 100;
		}
	}

	static void LastScore() {
		// The cast needs FinalScoreCode as the first script of the open scene, so FinalScoreScene
		// must be opened first.
		FinalScoreCode f = (FinalScoreCode)Engine.Scripts[0];
		f.StartCoroutine(f.getLastScore());
		Setup.Run();
	}

	[Fact]
	public void SelecttestStartReportsTheOnlineCountAndOnceTheUsedQuantity() {
		using (ScoreServer server = Setup.Server()) {
			pubvar.stringOfEmail = Email; pubvar.numOnLine = 3; pubvar.atxt1 = "CERT01"; pubvar.xusedQty = 5; pubvar.yusedQtyFlag = 0;
			Setup.Open("selecttestScene");
			Assert.Equal("3", server.Online[Email]);
			Assert.Equal("5", server.UsedQty["CERT01"]);
			// On the second visit the online count becomes 4, but the server keeps a used quantity
			// of 5, so that quantity is sent only once.
			pubvar.numOnLine = 4; pubvar.xusedQty = 6;
			Setup.Open("selecttestScene");
			Assert.Equal("4", server.Online[Email]);
			Assert.Equal("5", server.UsedQty["CERT01"]);
		}
	}

	[Fact]
	public void CopyrightQuitLogsOutThenASecondQuitEnds() {
		using (ScoreServer server = Setup.Server()) {
			// LoginSuccessFlag 1 makes the first quit log out, which lowers the server's online
			// count from 2 to 1.
			pubvar.stringOfEmail = Email; pubvar.numOnLine = 2; pubvar.LoginSuccessFlag = 1;
			Setup.Open("CopyrightScene");
			Setup.Click(pubvar.StrTable[33]);
			Assert.Equal("1", server.Online[Email]);
			Assert.Contains(pubvar.StrTable[17], Engine.ScreenText);
			Assert.False(Engine.Stopped);
			Setup.Click(pubvar.StrTable[33]);
			Assert.True(Engine.Stopped);
		}
	}

	[Fact]
	public void CopyrightLogoutWithNoServerSaysSo() {
		// No server is started, so the logout call finds nothing at the port.
		pubvar.LoginSuccessFlag = 1;
		Setup.Open("CopyrightScene");
		Setup.Click(pubvar.StrTable[33]);
		Assert.Contains(pubvar.StrTable[88], Engine.ScreenText);
	}

	[Fact]
	public void FinalScoreUploadStoresTheScores() {
		using (ScoreServer server = Setup.Server()) {
			Passed("P1");
			Setup.Open("FinalScoreScene");
			Assert.Contains(pubvar.StrTable[69], Engine.ScreenText);
			Assert.DoesNotContain(pubvar.StrTable[159], Engine.ScreenText);
			// The server keys each record by permit and grade joined with '|'.
			Assert.Equal(new string[] { "P1", "", "", "71", "72", "73", "74", "75", "76", "10:00" }, server.LastScore["P1|5"]);
		}
	}

	[Fact]
	public void FinalScoreUploadRefusedShowsTheFailureAndSendsAgain() {
		using (ScoreServer server = Setup.Server()) {
			// An empty permit makes the server refuse the upload; the permit is set later, before
			// the resend button is clicked.
			Passed("");
			Setup.Open("FinalScoreScene");
			Assert.Contains(pubvar.StrTable[170], Engine.ScreenText);
			pubvar.myPermit_ID = "P2";
			Setup.Click(pubvar.StrTable[159]);
			Assert.Contains(pubvar.StrTable[69], Engine.ScreenText);
			Assert.DoesNotContain(pubvar.StrTable[170], Engine.ScreenText);
			Assert.True(server.LastScore.ContainsKey("P2|5"));
		}
	}

	[Fact]
	public void FinalScoreUploadUnreachableInModeTwoSavesTheScreen() {
		Passed("P3");
		pubvar.xmode = 2; pubvar.myServerDate = "2026-12-13"; pubvar.myServerTime = "09:05:30"; pubvar.myUserName = "陳美";
		string shot = new pubvar().pathForDocumentsFile("VQC 英文單字能力2026-12-13陳美090530.PNG");
		// Deleting first ensures the later read sees a file written by this run.
		File.Delete(shot);
		Setup.Open("FinalScoreScene");
		// Reset before the asserts so later tests start in mode 0 even if an assert fails.
		pubvar.xmode = 0;
		Assert.Contains(pubvar.StrTable[68], Engine.ScreenText);
		Assert.Contains("[1] " + pubvar.StrTable[159], Engine.ScreenText);
		Assert.Equal(Engine.ScreenText, File.ReadAllText(shot));
	}

	[Fact]
	public void GetLastScoreReadsTheServersLastScore() {
		Passed("P4");
		pubvar.upLoadFlag = false;
		Setup.Open("FinalScoreScene");
		// With no server LastScrt1 becomes -2; with a server but nothing uploaded yet it becomes
		// -1.
		LastScore();
		Assert.Equal(-2, pubvar.LastScrt1);
		using (ScoreServer server = Setup.Server()) {
			LastScore();
			Assert.Equal(-1, pubvar.LastScrt1);
			pubvar.upLoadFlag = true;
			Setup.Open("FinalScoreScene");
			LastScore();
			Assert.Equal(new int[] { 71, 72, 73, 74, 75, 76 }, new int[] { pubvar.LastScrt1, pubvar.LastScrt2, pubvar.LastScrt3, pubvar.LastScrt4, pubvar.LastScrt5, pubvar.LastScrt6 });
			Assert.Equal("10:00", pubvar.LastScrSpt);
		}
	}
}
