/*
 * Drives the game through Play's command host to check the online room flow: creating, joining and
 * refusing rooms, starting a two-player game, scoring, winning, retrying, ending, leaving, and the
 * Photon serialization round trip. ToRoomScreen boots and reaches a room screen, and
 * StartTwoPlayerGame builds on it up to the first frame of play. The tests share global state
 * (PhotonNetwork.inRoom and the static fields of Game_FinishJudge and Game_CharaBorn), so each
 * part begins with Boot, which leaves any room, and test parallelization is disabled for the
 * assembly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MultiplayerTests {
    /// <summary>
    /// Player objects are named by zero-based slot: the room's creator owns My_0 and a joiner owns
    /// My_1, as the isMine checks show.
    /// </summary>
    static Game_MyCtrl My(int slot) { return Play.Get<Game_MyCtrl>("My_" + slot); }

    // From the title through the multiplayer menu to the create (Button_GameI) or join screen.
    static void ToRoomScreen(string button) {
        Play.Boot();
        Play.Run("tap Button_GameII", "frames 105", "frames 1", "tap " + button, "frames 105", "frames 1");
    }

    // A room of two made here, started, and counted down: the first frame of play.
    static string StartTwoPlayerGame(string room) {
        ToRoomScreen("Button_GameI");
        // The remote join makes the room two strong; with one member Start is refused.
        Play.Run("type NameSpace " + room, "send", "remote join " + room, "tap Button_Start", "frames 46");
        return Play.Run("frames 240");
    }

    static string ShootNewEnemy() {
        // ListAnalyze with these arguments puts a kind-0 chara under CharaParent, which Newest(0)
        // then picks out to aim at for a 30-frame hold.
        Play.Get<Game_CharaBorn>("CharaParent").ListAnalyze(0, 1, 2);
        return Play.Run("hold " + Play.Aim(Play.Newest(0)) + " 30", "frames 10");
    }

    [Fact]
    public void RoomsAreCreatedJoinedAndStartedForAll() {
        ToRoomScreen("Button_GameI");
        // Across these tests se1 marks an accepted action and se3 a refused one.
        Assert.Contains("SE shot se1 0.75", Play.Run("type NameSpace ROOM1", "send"));
        Assert.Equal("参加人数 : 1/4人", Play.Get<Text>("MCount").text);
        Assert.Equal("あなたは「1P」です", Play.Get<Text>("PNum").text);
        // A room of one cannot be started.
        Assert.Contains("SE shot se3 0.75", Play.Run("tap Button_Start"));
        Play.Run("remote join ROOM1");
        Assert.Equal("参加人数 : 2/4人", Play.Get<Text>("MCount").text);
        Assert.Contains("SE shot se1 0.75", Play.Run("tap Button_Start"));
        string start = Play.Run("frames 46");
        Assert.Contains("BGM stop", start);
        Assert.Contains("scene game", start);

        // Second half from the joining side: a remote client creates ROOM2, so this client is 2P
        // and is shown a waiting message instead of a count.
        ToRoomScreen("Button_GameII");
        Play.Run("remote create ROOM2", "type NameSpace ROOM2", "send");
        Assert.Equal("しばらくお待ちください…", Play.Get<Text>("MCount").text);
        Assert.Equal("あなたは「2P」です", Play.Get<Text>("PNum").text);
        // A joiner's OK is refused; only the host's RPC to Room_ButtonCtrl loads the game scene.
        Assert.Contains("SE shot se3 0.75", Play.Run("tap Button_OK", "frames 60"));
        Assert.Contains("scene game", Play.Run("remote rpc Room_ButtonCtrl VGS", "frames 1"));
        Assert.True(My(1).GetComponent<PhotonView>().isMine);
        Assert.False(My(0).GetComponent<PhotonView>().isMine);
    }

    [Fact]
    public void RoomRulesRefuseTakenMissingAndFullRoomsAndEmptyNames() {
        ToRoomScreen("Button_GameI");
        Play.Run("remote create TAKEN");
        // The name TAKEN already exists, so creating it is refused, and an empty name is refused
        // too; neither send joins a room.
        Assert.Contains("SE shot se3 0.75", Play.Run("type NameSpace TAKEN", "send"));
        Assert.Contains("SE shot se3 0.75", Play.Run("type NameSpace", "send"));
        Assert.False(PhotonNetwork.inRoom);
        Play.Run("type NameSpace MINE", "send");
        // Tapping OK in a room just created leaves it and goes back to scene psel.
        Assert.Contains("scene psel", Play.Run("tap Button_OK", "frames 46"));
        Assert.False(PhotonNetwork.inRoom);

        ToRoomScreen("Button_GameII");
        Assert.Contains("SE shot se3 0.75", Play.Run("type NameSpace NOWHERE", "send"));
        // A creator plus three joiners fills the four places, so a fifth join is refused.
        Play.Run("remote create FULL", "remote join FULL", "remote join FULL", "remote join FULL");
        Assert.Contains("SE shot se3 0.75", Play.Run("type NameSpace FULL", "send"));
        Assert.False(PhotonNetwork.inRoom);
        // Once one remote leaves, the same name can be sent again and joined.
        Play.Run("remote leave 4", "send");
        Assert.True(PhotonNetwork.inRoom);
        // When the creator (remote 1) leaves, the joiner is sent back with se2.
        string left = Play.Run("remote leave 1", "frames 1");
        Assert.Contains("SE shot se2 0.75", left);
        Assert.Contains("scene psel", left);
        Assert.False(PhotonNetwork.inRoom);
    }

    [Fact]
    public void TwoPlayerGameShotWinAndRetry() {
        StartTwoPlayerGame("GAME1");
        // Only two players, so slots 2 and 3 have no objects.
        Assert.False(GameObject.Find("My_2") != null || GameObject.Find("My_3") != null);
        Assert.False(Play.Get<SpriteRenderer>("Life_0").enabled);
        Assert.Equal(Play.Font("1P:"), Play.Chips("CharParent_Score0NC"));
        Assert.Equal(Play.Font("2P:"), Play.Chips("CharParent_Score1NC"));
        Assert.True(My(0).GetComponent<PhotonView>().isMine);
        Assert.False(My(1).GetComponent<PhotonView>().isMine);
        string shot = ShootNewEnemy();
        // One shot plays se4 three times.
        Assert.Equal(3, shot.Split("se4").Length - 1);
        Assert.Equal(0, My(1).score);
        // The 6 points go only to the shooter's player, not to the other one.
        Assert.Equal(6, My(0).score);
        Assert.Equal(Play.Font("0006"), Play.Chips("CharParent_Score0"));
        // Starting from 995, one more hit like the first ends the game with 1P the winner.
        My(0).SSet(995, false);
        string win = ShootNewEnemy();
        Assert.Contains("BGM play bgm4 0.5", win);
        Assert.Equal(Play.Font("1P WIN!"), Play.Chips("CharParent_CountD"));
        // gamef is 2 once the game is won and goes back to 0 after a retry.
        Assert.Equal(2, Game_FinishJudge.gamef);
        Assert.NotNull(GameObject.Find("button_retry"));
        Assert.NotNull(GameObject.Find("button_end"));
        Assert.Contains("SE shot se1 0.75", Play.Run("tap button_retry"));
        Play.Run("frames 60");
        Assert.Equal(0, Game_FinishJudge.gamef);
        Assert.Null(GameObject.Find("button_retry"));
        Assert.Equal(Play.Font("0000"), Play.Chips("CharParent_Score0"));
        Assert.Contains("SE shot se0 0.75", Play.Run("frames 80"));
    }

    [Fact]
    public void EndAndAnotherPlayerLeavingBothGoBackToTheTitle() {
        StartTwoPlayerGame("GAME2");
        // A score of 1000 ends the game within one frame, so button_end is there to tap.
        My(0).SSet(1000, false);
        Play.Run("frames 1");
        Assert.Contains("SE shot se2 0.75", Play.Run("tap button_end"));
        string end = Play.Run("frames 105");
        Assert.Contains("BGM stop", end);
        Assert.Contains("scene title", end);
        Assert.False(PhotonNetwork.inRoom);

        StartTwoPlayerGame("GAME3");
        // A remote player leaving mid-game sends this client to the title and out of the room.
        Assert.Contains("scene title", Play.Run("remote leave 2", "frames 1"));
        Assert.False(PhotonNetwork.inRoom);
    }

    [Fact]
    public void EachViewReadsBackWhatItWritesInTheSameOrder() {
        StartTwoPlayerGame("SYNC");
        Play.Run("frames 61");
        My(0).SSet(33, false);
        Play.Get<Game_CharaBorn>("CharaParent").ListAnalyze(6, 2, 3);
        // Each pair is a writer and a reader; the FinishJudge and CharaBorn rows use one object
        // for both, the other rows copy one player or chara onto another.
        Component[][] pairs = {
            new Component[] { Play.Get<Game_FinishJudge>("backg"), Play.Get<Game_FinishJudge>("backg") },
            new Component[] { Play.Get<Game_CharaBorn>("CharaParent"), Play.Get<Game_CharaBorn>("CharaParent") },
            new Component[] { My(0), My(1) },
            new Component[] { Play.Newest(0).GetComponent<Game_CharaCtrl>(), Play.Newest(6).GetComponent<Game_CharaCtrl>() },
        };
        foreach (Component[] p in pairs) {
            PhotonStream written = new PhotonStream(true, null);
            Engine.Send(p[0], "OnPhotonSerializeView", written, new PhotonMessageInfo());
            // The statics are overwritten before reading, so the byte check only passes if the
            // read restores them.
            Game_FinishJudge.gamef = 2;
            Game_CharaBorn.cht = 1234;
            Engine.Send(p[1], "OnPhotonSerializeView", new PhotonStream(false, written.ToArray()), new PhotonMessageInfo());
            PhotonStream again = new PhotonStream(true, null);
            Engine.Send(p[1], "OnPhotonSerializeView", again, new PhotonMessageInfo());
            // Writing again right after reading must give the same bytes in the same order.
            Assert.Equal(written.ToArray(), again.ToArray());
        }
        // Reading My(0)'s stream into My(1) gives 2P the score of 33.
        Assert.Equal(Play.Font("0033"), Play.Chips("CharParent_Score1"));
    }
}
