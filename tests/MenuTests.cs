using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
    [Fact]
    public void BootFadesInLoadsTheStageListAndShowsTheTitleAtFrame240() {
        Play.Boot(30);
        Assert.True(Play.Get<Image>("Fade").color.a < 0.5f);
        Play.Run("frames 70");
        Assert.Equal(1500, Game_CharaBorn.bstart);
        Assert.Equal(1800, Game_CharaBorn.bloop);
        Assert.Equal(28, Game_CharaBorn.ccnt);
        Assert.Equal(new[] { 60, 0, 1, 2 }, new[] { Game_CharaBorn.charalist[0, 0], Game_CharaBorn.charalist[0, 1], Game_CharaBorn.charalist[0, 2], Game_CharaBorn.charalist[0, 3] });
        Assert.Equal(1499, Game_CharaBorn.charalist[23, 0]);
        Assert.Equal(8, Game_CharaBorn.charalist[23, 1]);
        Assert.DoesNotContain("scene title", Play.Run("frames 139"));
        Assert.Contains("scene title", Play.Run("frames 1"));
    }

    [Fact]
    public void TitleShowsTheYearPlaysItsMusicAndEachButtonLoadsItsScene() {
        string boot = Play.Boot();
        Assert.Equal("(C) BRINOBEX 2019-" + DateTime.Now.Year, Play.Get<Text>("Copyright").text);
        Assert.Contains("BGM play bgm0 0.5 loop", boot);
        Assert.Equal("", Play.Run("tap 20 20", "frames 110"));
        string[][] buttons = {
            new[] { "Button_GameI", "game", "BGM stop" }, new[] { "Button_GameII", "psel", null },
            new[] { "Button_Ranking", "ranking", null }, new[] { "Button_Manual", "manual", null },
            new[] { "Button_STest", "stest", "BGM stop" },
        };
        foreach (string[] b in buttons) {
            Play.Boot();
            Assert.Equal("SE shot se1 0.75\n", Play.Run("tap " + b[0]).Replace("\r", ""));
            Play.Run("frames 1");
            Assert.Equal(0.5f, Play.Get<SpriteRenderer>(b[0]).color.r);
            Assert.DoesNotContain("scene", Play.Run("frames 103"));
            string load = Play.Run("frames 1");
            Assert.EndsWith("scene " + b[1] + "\n", load.Replace("\r", ""));
            Assert.Equal(b[2] != null, load.Contains(b[2] ?? "BGM stop"));
        }
    }

    [Fact]
    public void PrivacyLinkOpensThePageOnlyWhenItIsTapped() {
        Play.Boot();
        Assert.DoesNotContain("open", Play.Run("tap 300 20"));
        Assert.Contains("open https://sites.google.com/view/brinobex/unity/privacy", Play.Run("tap PrivacyLink"));
    }

    [Fact]
    public void ManualShowsItsHeadingAndATapGoesBackToTheTitleWithTheMusicPlaying() {
        Play.Boot();
        Play.Run("tap Button_Manual", "frames 105");
        Play.Run("frames 1");
        Assert.Equal(Play.Font("SIMPLE MANUAL"), Play.Chips("CharParent_SimpleMNC"));
        Assert.Equal("", Play.Get<Text>("Game_Ranking").text);
        string back = Play.Run("tap 10 10", "frames 46").Replace("\r", "");
        Assert.Equal("SE shot se2 0.75\nscene title\n", back);
        Assert.DoesNotContain("BGM play", Play.Run("frames 1"));
    }

    [Fact]
    public void SoundTestStepsAndWrapsBothNumbersAndPlaysThem() {
        Play.Boot();
        Play.Run("tap Button_STest", "frames 105", "frames 1");
        Assert.Equal(Play.Font("00"), Play.Chips("CharParent_BGMTrack"));
        Assert.Contains("BGM stop", Play.Run("tap Button_BPlay"));
        Play.Run("tap Button_BPrev");
        Assert.Equal(Play.Font("07"), Play.Chips("CharParent_BGMTrack"));
        Assert.Contains("BGM play bgm6 0.5 loop", Play.Run("tap Button_BPlay"));
        Play.Run("tap Button_BNext");
        Assert.Equal(Play.Font("00"), Play.Chips("CharParent_BGMTrack"));
        Play.Run("tap Button_BNext");
        Assert.Contains("BGM play bgm0 0.5 loop", Play.Run("tap Button_BPlay"));
        Play.Run("tap Button_SPrev");
        Assert.Equal(Play.Font("18"), Play.Chips("CharParent_SETrack"));
        Assert.Contains("SE shot se18 0.75", Play.Run("tap Button_SPlay"));
        Play.Run("tap Button_SNext", "tap Button_SNext");
        Assert.Equal(Play.Font("01"), Play.Chips("CharParent_SETrack"));
        Assert.Contains("SE shot se2 0.75", Play.Run("tap Button_OK"));
        Assert.Contains("scene title", Play.Run("frames 105"));
    }

    [Fact]
    public void CsvReaderSplitsEachLineIntoFieldsWithNoRowForATrailingNewline() {
        Resources.Register("Stages/test", new TextAsset("test", "1,2\r\n3,4,5\n"));
        CSVReader reader = new CSVReader();
        reader.CSVRead("Stages/test");
        Assert.Equal(2, reader.csvDatas.Count);
        Assert.Equal(new[] { "1", "2" }, reader.csvDatas[0]);
        Assert.Equal(new[] { "3", "4", "5" }, reader.csvDatas[1]);
    }
}
