using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {
    static Game_CharaBorn Born { get { return Play.Get<Game_CharaBorn>("CharaParent"); } }
    static Game_MyCtrl My0 { get { return Play.Get<Game_MyCtrl>("My_0"); } }

    // From the title's first button through the countdown: the first frame of play.
    static string StartGame() {
        Play.Boot();
        Play.Run("tap Button_GameI", "frames 105");
        return Play.Run("frames 240");
    }

    [Fact]
    public void CountdownThenTheFirstEnemyIsShotForPoints() {
        Play.Boot();
        Play.Run("tap Button_GameI", "frames 105");
        string count = Play.Run("frames 200").Replace("\r", "");
        Assert.Equal(Play.Font("START!"), Play.Chips("CharParent_CountD"));
        Assert.Equal("SE shot se0 0.75\nSE shot se0 0.75\nSE shot se0 0.75\nSE shot se1 0.75\n", count);
        Assert.Contains("BGM play bgm1 0.5 loop", Play.Run("frames 40"));
        Assert.Equal(1, Game_FinishJudge.gamef);
        Assert.Equal(Play.Font("SCORE:"), Play.Chips("CharParent_ScoreNC"));
        Assert.Equal(Play.Font("00000"), Play.Chips("CharParent_Score"));
        Assert.Contains("SE shot se12 0.75", Play.Run("frames 60"));
        GameObject enemy = Play.Newest(0);
        Assert.Equal("chr_0", enemy.GetComponent<SpriteRenderer>().sprite.name);
        string shot = Play.Run("hold " + Play.Aim(enemy) + " 30", "frames 20");
        Assert.Contains("SE shot se4 0.75", shot);
        Assert.Contains("SE shot se9 0.75", shot);
        Assert.Equal(6, My0.score);
        Assert.Equal(Play.Font("00006"), Play.Chips("CharParent_Score"));
    }

    [Fact]
    public void HoldingFiresABeamEveryTenFrames() {
        StartGame();
        string held = Play.Run("hold 160 100 30");
        Assert.Equal(3, held.Split("se4").Length - 1);
        Assert.Equal("chr_37", Play.Newest(9).GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void ListAnalyzePlacesEachKindAndSetsItsDirection() {
        StartGame();
        // kind, act0, act1 -> x, y, depth, x speed, y speed
        float[][] cases = {
            new float[] { 0, 4, 2, 152, 0, 100, -0.75f, 0 },
            new float[] { 1, 5, 3, 152, -80, 200, -0.75f, 0.75f },
            new float[] { 5, 3, 1, -152, 232, 60, 2.25f, -2.25f },
            new float[] { 6, 5, 1, 152, 152, 60, -2.25f, 0 },
            new float[] { 2, 4, 1, 152, 0, 60, -1.25f, 0 },
            new float[] { 7, 6, 2, 0, -232, 100, 0, 1.25f },
            new float[] { 4, 7, 3, 0, 232, 140, 0, -4.5f },
            new float[] { 8, 5, 3, 0, 0, 0, 0, 0 },
        };
        foreach (float[] k in cases) {
            Born.ListAnalyze((int)k[0], (int)k[1], (int)k[2]);
            GameObject chara = Play.Newest((int)k[0]);
            Game_CharaCtrl c = chara.GetComponent<Game_CharaCtrl>();
            Assert.Equal(new[] { k[3], k[4], k[5] }, new[] { (float)Play.Field(c, "chx"), (float)Play.Field(c, "chy"), (float)Play.Field(c, "chz") });
            Assert.Equal(k[6], (float)Play.Field(c, "chvx"), 3);
            Assert.Equal(k[7], (float)Play.Field(c, "chvy"), 3);
            Assert.Equal("Ghost", chara.tag);
            Assert.Equal("chr_" + (k[0] * 4), chara.GetComponent<SpriteRenderer>().sprite.name);
        }
        Born.ListAnalyze(3, 2, 1);
        Assert.True((float)Play.Field(Play.Newest(3).GetComponent<Game_CharaCtrl>(), "chvx") >= 3.25f);
    }

    [Fact]
    public void ScoreIsClampedToFiveDigits() {
        StartGame();
        My0.SSet(-5, false);
        Assert.Equal(Play.Font("00000"), Play.Chips("CharParent_Score"));
        My0.SSet(99990, false);
        My0.SSet(20, true);
        Assert.Equal(99999, My0.score);
        Assert.Equal(Play.Font("99999"), Play.Chips("CharParent_Score"));
    }

    [Fact]
    public void GaugeSpriteAndBarsFollowTheLifeBeforeAndAfterTheBoss() {
        StartGame();
        Game_FinishJudge judge = Play.Get<Game_FinishJudge>("backg");
        SpriteRenderer bar = Play.Get<SpriteRenderer>("Life_0"), rest = Play.Get<SpriteRenderer>("Life_1");
        int[] lives = { 99, 100, 249, 250, 824, 825 };
        string[] sprites = { "guage_0", "guage_1", "guage_1", "guage_2", "guage_2", "guage_3" };
        for (int i = 0; i < lives.Length; i++) {
            judge.DrawLife(lives[i]);
            Assert.Equal(sprites[i], bar.sprite.name);
        }
        judge.DrawLife(250);
        Assert.Equal(new[] { 70f, 70f }, new[] { bar.size.x, rest.size.x });
        Assert.Equal("guage_4", rest.sprite.name);
        Game_CharaBorn.cht = Game_CharaBorn.bstart;
        judge.DrawLife(250);
        Assert.Equal(new[] { 35f, 105f }, new[] { bar.size.x, rest.size.x });
        Assert.Equal("guage_5", rest.sprite.name);
    }

    [Fact]
    public void EnemiesAtTheFrontCostLifeAndShowTheDamage() {
        StartGame();
        Born.CharaBorn(0, 0, 0, 201, 0, 0);
        Assert.Contains("SE shot se6 0.75", Play.Run("frames 1"));
        Assert.Equal(450, Game_FinishJudge.life);
        Born.CharaBorn(13, 0, 0, 199, 16, 0);
        Assert.Contains("SE shot se5 0.75", Play.Run("frames 1"));
        Assert.Equal(440, Game_FinishJudge.life);
        Assert.Equal(440 * 0.28f, Play.Get<SpriteRenderer>("Life_0").size.x, 3);
        Assert.True(Play.Get<SpriteRenderer>("Damage").enabled);
        Play.Run("frames 10");
        Assert.False(Play.Get<SpriteRenderer>("Damage").enabled);
    }

    [Fact]
    public void RescueTargetComesAt100PointsAndHealsUpTo500() {
        StartGame();
        Game_FinishJudge.life = 450;
        My0.SSet(100, false);
        Assert.Contains("SE shot se15 0.75", Play.Run("frames 1"));
        Assert.Equal(350, Game_FinishJudge.extends);
        string shot = Play.Run("hold " + Play.Aim(Play.Newest(7)) + " 40");
        Assert.Contains("SE shot se10 0.75", shot);
        Assert.Equal(500, Game_FinishJudge.life);
        Assert.Equal(100, My0.score);
    }

    [Fact]
    public void GameOverAtLifeZeroThenTheScoreGoesToSubmit() {
        foreach (bool boss in new[] { false, true }) {
            StartGame();
            if (boss) Game_CharaBorn.cht = Game_CharaBorn.bstart;
            My0.SSet(42, false);
            Game_FinishJudge.life = 10;
            Born.CharaBorn(13, 0, 0, 199, 16, 0);
            string over = Play.Run("frames 1");
            Assert.Contains("BGM play bgm3 0.5", over);
            Assert.Contains(boss ? "SE shot se18 0.75" : "SE shot se14 0.75", over);
            Assert.Equal(Play.Font("GAME OVER"), Play.Chips("CharParent_CountD"));
            Assert.Equal(3, Game_FinishJudge.gamef);
            Assert.DoesNotContain("scene", Play.Run("frames 359"));
            Assert.Contains("scene submit", Play.Run("frames 1"));
            Assert.Equal(42, Game_FinishJudge.rankscore);
        }
    }

    [Fact]
    public void TheBossRefillsTheLifeAndItsLastHitClearsTheGame() {
        StartGame();
        Game_CharaBorn.cht = Game_CharaBorn.bstart - 2;
        Play.Run("frames 1");
        string boss = Play.Run("frames 1");
        Assert.Contains("SE shot se16 0.75", boss);
        Assert.Contains("BGM play bgm5 0.75 loop", boss);
        Assert.Equal(500, Game_FinishJudge.life);
        Assert.Equal(70, Play.Get<SpriteRenderer>("Life_0").size.x, 3);
        Game_FinishJudge.life = 999;
        int before = My0.score;
        Assert.Contains("SE shot se17 0.75", Play.Run("hold 160 240 40"));
        Assert.Equal(1000, Game_FinishJudge.life);
        Assert.True(My0.score > before + 1000);
        string clear = Play.Run("frames 480");
        Assert.Contains("SE shot se11 0.75", clear);
        Assert.Contains("BGM play bgm6 0.5 loop", clear);
        Assert.Equal(Play.Font("ALL CLEAR!!"), Play.Chips("CharParent_CountD"));
        Assert.True(Play.Get<Text>("StaffRoll").enabled);
        int score = My0.score;
        Assert.Contains("SE shot se2 0.75", Play.Run("tap button_back"));
        Assert.Contains("scene submit", Play.Run("frames 105"));
        Assert.Equal(score, Game_FinishJudge.rankscore);
        // The next game starts with the full bar of 500 life, not on the boss's scale.
        Play.Run("tap Button_OK", "frames 105", "tap Button_GameI", "frames 106");
        Assert.Equal(140, Play.Get<SpriteRenderer>("Life_0").size.x, 3);
    }
}
