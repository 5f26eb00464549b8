/*
 * Runs the game scene as a frame-counted state machine held in the static gamef: a 3-2-1-START
 * countdown, the play phase, a result phase with pressable buttons, and a life-out phase. Each
 * phase ends by restarting the round or loading another scene. Mode gamem 0 is solo with a life
 * gauge; in mode 1 play is networked over Photon. In mode 1, gamef, cdown and pbc are streamed
 * from the view's owner, and Retry/End presses go out as RPCs so every client runs the same button
 * sequence. Game_MyCtrl reads these statics and enters the result phase through its VNC RPC, which
 * calls ShowButton and sets gamef to 2.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game_FinishJudge : Photon.MonoBehaviour {

	[SerializeField]									// 今なにゲームか
	public static int gamem;
	public static int gamef;							// 0=開始, 1=ゲーム中, 2=ボタン表示時, 3=ライフ切れ
	/// <summary>
	/// Frame counter for the countdown; CharaReset sets it to 240. In state 3 it also times the
	/// fade and the scene change.
	/// </summary>
	public static int cdown;
	public static int life;
	/// <summary>
	/// Score at which Game_MyCtrl grants a solo life bonus; it starts at 100 and rises by 250 each
	/// time it is reached.
	/// </summary>
	public static int extends;
	/// <summary>
	/// Solo final score, copied just before the "submit" scene loads; being static, it outlives the
	/// scene change.
	/// </summary>
	public static int rankscore;
	/// <summary>
	/// -1 means waiting for a tap; 0 restarts the round in place; 1 fades out and leaves the scene.
	/// </summary>
	public static int pbn;								// PushButton番号
	/// <summary>
	/// Starts at 105: it blinks the button while above 45, starts the fade at 45 and switches
	/// scenes at 0.
	/// </summary>
	public static int pbc;								// PushButtonカウンタ

	private Vector2 tp;									// タップ
	private Collider2D col;
	public Sprite[] guageChr;
	private SpriteRenderer buttonSR;

	private CSVReader csvCB = new CSVReader();
	private GameObject[] myGO = new GameObject[4];
	private GameObject[] btGO = new GameObject[3];
	private Game_CharaBorn cpCB;
	private SpriteRenderer[] lifegSR = new SpriteRenderer[2];
	private SoundManager soundM;

	/* ---- 初期化 ---- */
	void Start () {
		// スコア文字
		if (gamem == 0) {
			GameObject.Find ("CharParent_ScoreNC").GetComponent<CharParent> ().SetText("SCORE:",1,1,1);
		} else {
			GameObject.Find ("CharParent_Score0NC").GetComponent<CharParent> ().SetText ("1P:", 1, 0.5f, 0.5f);
			GameObject.Find ("CharParent_Score1NC").GetComponent<CharParent> ().SetText ("2P:", 1, 1, 0.5f);
			GameObject.Find ("CharParent_Score2NC").GetComponent<CharParent> ().SetText ("3P:", 0.5f, 0.5f, 1);
			GameObject.Find ("CharParent_Score3NC").GetComponent<CharParent> ().SetText ("4P:", 0.5f, 1, 0.5f);
		}
		// パラメータセット
		cpCB = GameObject.Find ("CharaParent").GetComponent<Game_CharaBorn> ();
		myGO[0] = GameObject.Find ("My_0");
		myGO[1] = GameObject.Find ("My_1");
		myGO[2] = GameObject.Find ("My_2");
		myGO[3] = GameObject.Find ("My_3");
		btGO[0] = GameObject.Find ("button_back");
		btGO[1] = GameObject.Find ("button_retry");
		btGO[2] = GameObject.Find ("button_end");
		lifegSR[0] = GameObject.Find ("Life_0").GetComponent<SpriteRenderer> ();
		lifegSR[1] = GameObject.Find ("Life_1").GetComponent<SpriteRenderer> ();
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		// プレイヤー表示
		if (gamem == 0) {
			// Solo keeps only My_0 visible.
			for (int i = 1; i < 4; i++) {
				myGO [i].SetActive (false);
			}
		} else {
			// Hides slots beyond the room's player count; e.g. 3 players leaves My_0..My_2 and
			// hides My_3. The life gauge is solo only.
			for (int i = PhotonNetwork.room.PlayerCount; i < 4; i++) {
				myGO [i].SetActive (false);
			}
			for (int i = 0; i < 2; i++) {
				this.lifegSR [i].enabled = false;
			}
		}
		// Buttons stay hidden until ShowButton reveals them.
		for (int i = 0; i < 3; i++) {
			btGO[i].SetActive (false);
		}
		pbn = -1;
		pbc = 105;
		// CharaReset arms cdown at 240 before gamef is set to 0, so the countdown starts from a
		// full count.
		CharaReset ();
		// 初期状態セット
		if (gamem == 0) {
			life = 500;
			DrawLife (life);
			extends = 100;
		}
		gamef = 0;
		FadeChange.isFadeIn = true;
	}

	/* ---- キャラ/ナンバー リセット ---- */
	void CharaReset () {
		// Only visible player slots have their score and timers cleared.
		for (int i = 0; i < 4; i++) {
			if (myGO [i].activeSelf) {
				myGO[i].GetComponent<Game_MyCtrl> ().NumReset ();
			}
		}
		cpCB.DestroyCharas ();	// キャラ削除
		// Clears the shared Game_CharaBorn counters so the next round starts from zero; cht also
		// chooses the life gauge's scale.
		Game_CharaBorn.cht = 0;
		Game_CharaBorn.chvc = 0;
		cdown = 240;
	}

	/* ---- ゲーム終了判定 ---- */
	void Update () {
		// ----- ゲーム開始時 -----
		if (gamef == 0) {
			// From 240, "3" appears after 80 frames and each later step follows 40 frames apart: 2
			// at 120, 1 at 80, START! at 40. Play begins at 0 with BGM track gamem+1.
			cdown -= 1;
			if (cdown == 160) {
				GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0,0,0);
				GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("3", 0,0.75f,0.75f);
				soundM.sePlay (0, 0.75f);
			} else if (cdown == 120) {
				GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0,0,0);
				GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("2", 0,0.75f,0.75f);
				soundM.sePlay (0, 0.75f);
			} else if (cdown == 80) {
				GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0,0,0);
				GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("1", 0,0.75f,0.75f);
				soundM.sePlay (0, 0.75f);
			} else if (cdown == 40) {
				GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.4f,0,0);
				GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("START!", 0,0.75f,0.75f);
				soundM.sePlay (1, 0.75f);
			} else if (cdown <= 0) {
				GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().ClrText ();
				soundM.bgmPlay (gamem + 1, 0.5f);
				gamef = 1;
			}
		// ----- ゲーム中 -----
		} else if (gamef == 1) {
		// ----- ボタン表示時 -----
		} else if (gamef == 2) {
			// Retry and End work only in network mode and go to all clients, so VGR/VGE set pbn
			// everywhere. Button_OK acts on this client only.
			if (pbn == -1) {
				if (Input.GetMouseButtonDown(0)) {
					tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					col = Physics2D.OverlapPoint(tp);
					if (col!=null) {
						if (col.gameObject.tag == "Button_Retry" && gamem == 1) {
							GetComponent<PhotonView>().RPC ("VGR", PhotonTargets.All);
						}
						if (col.gameObject.tag == "Button_End" && gamem == 1) {
							GetComponent<PhotonView>().RPC ("VGE", PhotonTargets.All);
						}
						if (col.gameObject.tag == "Button_OK") {
							buttonSR = col.gameObject.GetComponent<SpriteRenderer> ();
							soundM.sePlay (2, 0.75f);
							pbn = 1;
						}
					}
				}
			} else {
				// Blink: (pbc-45)%10 hits 9 (grey) at 104, 94, ..., 54 and 4 (white) at 99, 89,
				// ..., 49, giving six blinks before 45.
				pbc -= 1;
				if (pbc > 45) {
					if ((pbc-45)%10 == 9) {
						buttonSR.color = new Color (0.5f, 0.5f, 0.5f, 1);
					} else if ((pbc-45)%10 == 4) {
						buttonSR.color = new Color (1, 1, 1, 1);
					}
				} else if (pbc == 45) {
					// Retry resets everything and returns to the countdown with no scene load. Any
					// other choice starts the fade and waits for pbc to reach 0.
					if (pbn == 0) {
						btGO [0].SetActive (false);
						btGO [1].SetActive (false);
						btGO [2].SetActive (false);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().ClrText ();
						pbn = -1;
						pbc = 105;
						gamef = 0;
						CharaReset ();
					} else {
						FadeChange.isFadeOut = true;
					}
				// 画面切替
				} else if (pbc <= 0) {
					// SoundManager is kept across the load, and any Photon room is left first.
					// Solo saves its score for the submit scene; network mode returns to title.
					DontDestroyOnLoad (GameObject.Find ("SoundManager"));
					if (PhotonNetwork.inRoom) {
						PhotonNetwork.LeaveRoom ();
					}
					if (gamem == 0) {
						rankscore = myGO [0].GetComponent<Game_MyCtrl> ().score;
						Application.LoadLevel ("submit");
					} else {
						soundM.bgmStop ();
						Application.LoadLevel ("title");
					}
				}
			}
		// ----- ライフ切れ -----
		} else if (gamef == 3) {
			// Counts down from whatever cdown holds on entering state 3: fade at 45, then the
			// submit scene at 0 with the solo score.
			cdown -= 1;
			if (cdown == 45) {
				FadeChange.isFadeOut = true;
			// 画面切替
			} else if (cdown <= 0) {
				DontDestroyOnLoad (GameObject.Find ("SoundManager"));
				soundM.bgmStop ();
				rankscore = myGO [0].GetComponent<Game_MyCtrl> ().score;
				Application.LoadLevel ("submit");
			}
		}
	}

	/* ---- ライフ表示 ---- */
	public void DrawLife(int life) {
		// Sprite by life band: below 100, below 250, below 825, else the fourth.
		if (life <100) {
			lifegSR [0].sprite = guageChr[0];
		} else if (life <250) {
			lifegSR [0].sprite = guageChr[1];
		} else if (life <825) {
			lifegSR [0].sprite = guageChr[2];
		} else {
			lifegSR [0].sprite = guageChr[3];
		}
		// Before cht reaches bstart the scale is 0.28, so life 500 gives width 140 and fills the
		// gauge. After that the scale is 0.14, so 1000 fills it. The second renderer draws the
		// remainder, e.g. 500 at 0.14 gives 70 and 70.
		if (Game_CharaBorn.cht < Game_CharaBorn.bstart) {
			lifegSR [0].size = new Vector2 (life * 0.28f, 16);
			lifegSR [1].size = new Vector2 (140 - life * 0.28f, 16);
			lifegSR [1].sprite = guageChr[4];
		} else {
			lifegSR [0].size = new Vector2 (life * 0.14f, 16);
			lifegSR [1].size = new Vector2 (140 - life * 0.14f, 16);
			lifegSR [1].sprite = guageChr[5];
		}
	}

	/* ---- ボタン表示 ---- */
	public void ShowButton(int mode) {
		// Called with gamem: solo shows only the back button, network mode shows Retry and End.
		if (mode == 0) {
			btGO[0].SetActive (true);
		} else {
			btGO[1].SetActive (true);
			btGO[2].SetActive (true);
		}
	}

	/* ---- PhotonNetwork ---- */
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
		// The owner writes gamef, cdown and pbc; receivers read them in the same order, so both
		// lists must match.
		if(stream.isWriting){
			stream.SendNext(gamef);
			stream.SendNext(cdown);
			stream.SendNext(pbc);
		}else{
			gamef = (int)stream.ReceiveNext();
			cdown = (int)stream.ReceiveNext();
			pbc = (int)stream.ReceiveNext();
		}
	}
	/// <summary>
	/// Any player leaving ends the match for the rest: leave the room, stop the BGM and return to
	/// title.
	/// </summary>
	void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer){
		if (PhotonNetwork.inRoom) {
			PhotonNetwork.LeaveRoom ();
		}
		soundM.bgmStop ();
		Application.LoadLevel ("title");
	}
	[PunRPC]
	void VGR() {
		// Seeds from today's day and month so clients on the same date draw the same random
		// sequence; e.g. day 5, month 3 gives 5*79+3*31+23 = 511.
		UnityEngine.Random.seed = System.DateTime.Now.Day*79 + System.DateTime.Now.Month*31 + 23;
		buttonSR = btGO[1].GetComponent<SpriteRenderer> ();
		soundM.sePlay (1, 0.75f);
		// Retry path: at pbc 45 the round restarts in place.
		pbn = 0;
	}
	[PunRPC]
	void VGE() {
		buttonSR = btGO[2].GetComponent<SpriteRenderer> ();
		soundM.sePlay (2, 0.75f);
		// End path: fade out, then load title once pbc reaches 0.
		pbn = 1;
	}
}
