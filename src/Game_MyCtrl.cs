/*
 * Per-player controller on My_0..My_3 that holds a score, a shot cooldown mybt and a damage timer
 * myd. It turns taps into characters spawned by Game_CharaBorn and shows the score on its
 * CharParent. In solo mode it acts directly. In network mode each client requests ownership of the
 * slot matching its player ID, sends shots as VAT RPCs and streams score and timers to other
 * clients. An owner reaching 1000 broadcasts VNC, which names the winner and switches
 * Game_FinishJudge to its button phase.
 */
using UnityEngine;

public class Game_MyCtrl : Photon.MonoBehaviour {

	[SerializeField]
	public int score;
	public int mybt;
	public int myd;

	private Vector2 tp;									// タップ
	private Game_FinishJudge bgFJ;
	private Game_CharaBorn cpCB;
	private SpriteRenderer damageSR;
	private CharParent scoreCP;
	private SoundManager soundM;

	/* ---- 初期化 ---- */
	void Awake () {
		// パラメータセット
		bgFJ = GameObject.Find ("backg").GetComponent<Game_FinishJudge> ();
		cpCB = GameObject.Find ("CharaParent").GetComponent<Game_CharaBorn> ();
		damageSR = GameObject.Find ("Damage").GetComponent<SpriteRenderer> ();
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		// ナンバー
		if (Game_FinishJudge.gamem == 0) {
			scoreCP = GameObject.Find ("CharParent_Score").GetComponent<CharParent> ();
		} else {
			// Player ID 1 maps to My_0, so ID 3 requests My_2; OnOwnershipRequest grants only that
			// pairing.
			if (this.tag == "My_" + (PhotonNetwork.player.ID - 1)) {
				this.photonView.RequestOwnership ();
			}
			if (this.tag == "My_0") {
				scoreCP = GameObject.Find ("CharParent_Score0").GetComponent<CharParent> ();
			} else if (this.tag == "My_1") {
				scoreCP = GameObject.Find ("CharParent_Score1").GetComponent<CharParent> ();
			} else if (this.tag == "My_2") {
				scoreCP = GameObject.Find ("CharParent_Score2").GetComponent<CharParent> ();
			} else if (this.tag == "My_3") {
				scoreCP = GameObject.Find ("CharParent_Score3").GetComponent<CharParent> ();
			}
		}
	}

	/* ---- キャラ移動検知 ---- */
	void Update () {
		// ライフ増加
		if (Game_FinishJudge.gamem == 0 && Game_CharaBorn.cht < Game_CharaBorn.bstart) {
			// Solo bonus, only before cht reaches bstart: each time the score reaches extends, it
			// spawns through ListAnalyze(7, ...). The threshold then moves 100, 350, 600 and so
			// on.
			if (score >= Game_FinishJudge.extends) {
				soundM.sePlay (15, 0.75f);
				cpCB.ListAnalyze (7, Random.Range(0,8), Random.Range(1,4));
				Game_FinishJudge.extends += 250;
			}
		}
		// ゲーム中
		if (Game_FinishJudge.gamef == 1) {
			// Timers tick only during play.
			if (mybt > 0) { mybt -= 1; }
			if (myd > 0) { myd -= 1; }
			// Only the owner, or the solo player, reads input; other copies take their state from
			// the stream.
			if (GetComponent<PhotonView>().isMine || Game_FinishJudge.gamem == 0) {
				// Sent every frame while the score is at least 1000 and play lasts; VNC sets gamef
				// to 2, which stops it.
				if (Game_FinishJudge.gamem == 1 && score >= 1000) {
					GetComponent<PhotonView>().RPC ("VNC", PhotonTargets.All);
				}
				// Holding the button fires at most once per 10 frames; in network mode VAT sets
				// mybt on every client.
				if (mybt <= 0 && Input.GetMouseButton (0)) {
					tp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					if (Game_FinishJudge.gamem == 0) {
						soundM.sePlay (4, 0.75f);
						// Screen tap is converted to world units times 100; the solo shot is kind
						// 9.
						cpCB.CharaBorn(9, tp.x*100, tp.y*100, 200, 0, 0);
						mybt = 10;
					} else {
						GetComponent<PhotonView>().RPC ("VAT", PhotonTargets.All, tp.x*100, tp.y*100);
					}

				}
				// The shared Damage sprite shows while myd is above 0.
				damageSR.enabled = (myd > 0);
			}
		// ゲーム中以外
		} else {
			if (GetComponent<PhotonView>().isMine || Game_FinishJudge.gamem == 0) {
				damageSR.enabled = false;
			}
		}
	}

	/* ---- ナンバー関連 ---- */
	public void NumReset () {
		// Goes through SSet so the display is also redrawn as zero.
		SSet(0, false);
		mybt = 0;
		myd = 0;
	}
	public int SGet(){
		return score;
	}
	public void SSet(int ns, bool plusf){
		// スコア変更
		if (plusf) {
			score += ns;
		} else {
			score = ns;
		}
		// Clamped to 0..99999, then padded: solo to five digits, network to four; e.g. 42 shows as
		// "00042" or "0042".
		score = Mathf.Min(Mathf.Max(0,score),99999);
		if (Game_FinishJudge.gamem == 0) {
			scoreCP.SetText(score.ToString("D5"),1,1,1);
		} else {
			scoreCP.SetText (score.ToString ("D4"), 1, 1, 1);
		}
	}
	public void DamageSet(int nd){
		// ダメージ状態変更
		this.myd = nd;
	}

	/* ---- PhotonNetwork ---- */
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
		// Order score, mybt, myd must match on both sides. Receivers redraw the text here because
		// SSet never runs on remote copies.
		if(stream.isWriting){
			stream.SendNext(score);
			stream.SendNext(mybt);
			stream.SendNext(myd);
		}else{
			score = (int)stream.ReceiveNext();
			mybt = (int)stream.ReceiveNext();
			myd = (int)stream.ReceiveNext();
			if (Game_FinishJudge.gamem == 0) {
				scoreCP.SetText(score.ToString("D5"),1,1,1);
			} else {
				scoreCP.SetText (score.ToString ("D4"),1,1,1);
			}
		}
	}
	public void OnOwnershipRequest(object[] viewAndPlayer)
	{
		PhotonView view = viewAndPlayer[0] as PhotonView;
		PhotonPlayer requestingPlayer = viewAndPlayer[1] as PhotonPlayer;

		Debug.Log("OnOwnershipRequest(): Player " + requestingPlayer + " requests ownership of: " + view + ".");

		// 要求元プレイヤー番号に対応するキャラへの要求のみ許可する
		if (view != null && requestingPlayer != null && view.tag == "My_" + (requestingPlayer.ID - 1)) {
			view.TransferOwnership(requestingPlayer.ID);
		}
	}
	[PunRPC]
	void VAT(float x, float y) {
		// Only the shooter hears the shot, but every client spawns it, as kind 9 to 12 by slot.
		if (GetComponent<PhotonView>().isMine) {
			soundM.sePlay (4, 0.75f);
		}
		if (this.tag == "My_0") {
			cpCB.CharaBorn(9, x, y, 200, 0, 0);
		} else if (this.tag == "My_1") {
			cpCB.CharaBorn(10, x, y, 200, 0, 0);
		} else if (this.tag == "My_2") {
			cpCB.CharaBorn(11, x, y, 200, 0, 0);
		} else if (this.tag == "My_3") {
			cpCB.CharaBorn(12, x, y, 200, 0, 0);
		}
		// Cooldown is set on all clients, so they stay in step with the owner.
		mybt = 10;
	}
	[PunRPC]
	void VNC() {
		// The winner is the slot whose tag sent VNC. pbn and pbc are reset before gamef becomes 2
		// so the button phase starts in its waiting state.
		GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.48f,-0.24f,0);
		if (this.tag == "My_0") {
			GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("1P WIN!", 0.75f,0.75f,0.75f);
		} else if (this.tag == "My_1") {
			GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("2P WIN!", 0.75f,0.75f,0.75f);
		} else if (this.tag == "My_2") {
			GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("3P WIN!", 0.75f,0.75f,0.75f);
		} else if (this.tag == "My_3") {
			GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("4P WIN!", 0.75f,0.75f,0.75f);
		}
		bgFJ.ShowButton (Game_FinishJudge.gamem);
		soundM.bgmPlay (4, 0.5f);
		Game_FinishJudge.pbn = -1;
		Game_FinishJudge.pbc = 105;
		Game_FinishJudge.gamef = 2;
	}
}
