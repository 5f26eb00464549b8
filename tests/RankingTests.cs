/*
 * Checks the score submit and ranking screens and QuickRanking's saved store. Each test first
 * points NCMB_DATA at a new temporary directory, so it starts with no saved ranking, then either
 * plays the scenes through Play or drives a bare QuickRanking directly. The third test shows that
 * errors reach the callbacks while the list fetched earlier is kept.
 */
using System;
using System.IO;
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RankingTests {
    /// <summary>
    /// A GUID in the directory name keeps each test's store apart from any earlier run.
    /// </summary>
    static string NewStore() {
        string dir = Path.Combine(Path.GetTempPath(), "ncmb-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("NCMB_DATA", dir);
        return dir;
    }

    [Fact]
    public void SubmittedScoreIsSavedOnceAndListedInTheRanking() {
        NewStore();
        Play.Boot();
        // rankscore is set before loading the submit scene, which shows it padded to five digits.
        Game_FinishJudge.rankscore = 420;
        Engine.LoadScene("submit");
        Play.Run("frames 1");
        Assert.Equal("あなたのスコア : 00420", Play.Get<Text>("YourScore").text);
        Assert.Equal(Play.Font("SCORE SUBMIT"), Play.Chips("CharParent_SScoreNC"));
        QuickRanking store = Play.Get<QuickRanking>("QuickRanking");
        store.SaveRanking("AMY", 900, null);
        store.SaveRanking("CAL", 15, null);
        // Sending twice must still save BOB only once, as the three-line ranking shows.
        Play.Run("type NameSpace BOB", "send", "send");
        Assert.Contains("SE shot se2 0.75", Play.Run("tap Button_OK"));
        string back = Play.Run("frames 105");
        Assert.Contains("BGM stop", back);
        Assert.Contains("scene title", back);
        Play.Run("frames 1", "tap Button_Ranking", "frames 105", "frames 1");
        Assert.Equal(Play.Font("SCORE RANKING"), Play.Chips("CharParent_SimpleMNC"));
        Play.Run("frames 46");
        // Ranks run highest first: AMY 900, BOB 420, CAL 15.
        Assert.Equal("1位 AMY : 00900\n2位 BOB : 00420\n3位 CAL : 00015\n", Play.Get<Text>("Game_Ranking").text);
        Assert.Contains("scene title", Play.Run("tap 10 10", "frames 46"));
    }

    [Fact]
    public void RankingKeepsTheTenBestHighestFirstAndIsEmptyWithNoEntries() {
        NewStore();
        Play.Boot(0);
        QuickRanking ranking = new GameObject("ranking").AddComponent<QuickRanking>();
        // error starts non-null, so Assert.Null proves the callback ran and passed null for an
        // empty store.
        NCMBException error = new NCMBException(new Exception("not called"));
        ranking.FetchRanking(e => error = e);
        Assert.Null(error);
        Assert.Equal("", ranking.GetRankingByText());
        // The scores i * 7 % 13 for i = 1 to 12 are 7, 1, 8, 2, 9, 3, 10, 4, 11, 5, 12, 6; the ten
        // best run from P11 with 12 down to P6 with 3, which drops P2 (1) and P4 (2).
        for (int i = 1; i <= 12; i++) ranking.SaveRanking("P" + i, i * 7 % 13, null);
        ranking.FetchRanking(null);
        string[] lines = ranking.GetRankingByText().TrimEnd('\n').Split('\n');
        Assert.Equal(10, lines.Length);
        Assert.Equal("1位 P11 : 00012", lines[0]);
        Assert.Equal("10位 P6 : 00003", lines[9]);
    }

    [Fact]
    public void AStoreThatCannotBeReadOrWrittenCallsBackWithAnError() {
        string dir = NewStore();
        Play.Boot(0);
        QuickRanking ranking = new GameObject("ranking").AddComponent<QuickRanking>();
        ranking.SaveRanking("KEPT", 5, null);
        ranking.FetchRanking(null);
        // Corrupting the file makes both the fetch and the save call back with an error, while the
        // text keeps the list fetched before.
        File.WriteAllText(Path.Combine(dir, "Ranking.json"), "not json");
        NCMBException fetchError = null, saveError = null;
        ranking.FetchRanking(e => fetchError = e);
        ranking.SaveRanking("LOST", 1, e => saveError = e);
        Assert.NotNull(fetchError);
        Assert.NotNull(saveError);
        Assert.Equal("1位 KEPT : 00005\n", ranking.GetRankingByText());
        // NCMB_DATA now names a file rather than a directory, and the fetch still reports an
        // error.
        Environment.SetEnvironmentVariable("NCMB_DATA", Path.Combine(dir, "Ranking.json"));
        fetchError = null;
        ranking.FetchRanking(e => fetchError = e);
        Assert.NotNull(fetchError);
    }
}
