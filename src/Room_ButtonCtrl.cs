/*
 * Button handling shared by the roomc and roomj scenes. The creator can start, only when in a room
 * with at least two players, or go back; the joiner can go back only when not in a room. A refused
 * press plays error sound 3. After a press it fades out; at 0 it either broadcasts VGS to start
 * the game everywhere or returns to psel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Room_ButtonCtrl : Photon.MonoBehaviour {

	[SerializeField]
	private int pbn;									// PushButton番号
	private int pbc;									// PushButtonカウンタ

	private Vector2 tp;									// タップ
	private Collider2D col;
	private SpriteRenderer buttonSR;
	private SoundManager soundM;

	void Start () {
		// マッチメイキングセット
		GameObject.Find ("CharParent_MatchMNC").GetComponent<CharParent> ().SetText("MATCH MAKING",1,1,1);
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		if (!soundM.bgmCheck ()) {
			soundM.bgmPlay (0, 0.5f);
		}
		pbn = -1;
		// Starting at 46, the first tick reaches 45, so the fade begins at once and the >45 branch
		// does not run.
		pbc = 46;
		FadeChange.isFadeIn = true;
	}
	void Update () {
		// ボタン待機
		if (pbn == -1) {
			if (Input.GetMouseButtonDown(0)) {
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				if (col!=null) {
					// ルーム作成
					if (SceneManager.GetActiveScene ().name == "roomc") {
						if (col.gameObject.tag == "Button_Start") {
							// Start needs a room with at least two players; otherwise error sound.
							if (PhotonNetwork.inRoom && PhotonNetwork.room.PlayerCount >= 2) {
								buttonSR = col.gameObject.GetComponent<SpriteRenderer> ();
								soundM.sePlay (1, 0.75f);
								pbn = 0;
							} else {
								soundM.sePlay (3, 0.75f);
							}
						} else if (col.gameObject.tag == "Button_OK") {
							// 入室中なら退室
							if (PhotonNetwork.inRoom) {
								PhotonNetwork.LeaveRoom ();
							}
							buttonSR = col.gameObject.GetComponent<SpriteRenderer> ();
							soundM.sePlay (2, 0.75f);
							pbn = 1;
						}
					// ルーム入室
					} else {
						if (col.gameObject.tag == "Button_OK") {
							// The joiner may go back only before entering a room; once inside, the
							// press plays the error sound.
							if (!PhotonNetwork.inRoom) {
								buttonSR = col.gameObject.GetComponent<SpriteRenderer> ();
								soundM.sePlay (2, 0.75f);
								pbn = 2;
							} else {
								soundM.sePlay (3, 0.75f);
							}
						}
					}
				}
			}
		} else {
			pbc -= 1;
			if (pbc > 45) {
				if ((pbc-45)%10 == 9) {
					buttonSR.color = new Color (0.5f, 0.5f, 0.5f, 1);
				} else if ((pbc-45)%10 == 4) {
					buttonSR.color = new Color (1, 1, 1, 1);
				}
			// 開始待機
			} else if (pbc == 45) {
				FadeChange.isFadeOut = true;
			// 画面切替
			} else if (pbc == 0) {
				DontDestroyOnLoad (GameObject.Find ("SoundManager"));
				switch (pbn) {
				// ゲーム開始
				case 0:
					// Every client, this one included, runs VGS.
					this.photonView.RPC ("VGS", PhotonTargets.All);
					break;
				// ルーム作成から戻る
				case 1:
					Application.LoadLevel ("psel");
					break;
				// ルーム入室から戻る
				case 2:
					Application.LoadLevel ("psel");
					break;
				}
			}
		}
	}
	[PunRPC]
	void VGS() {
		soundM.bgmStop ();
		// Same date-based seed as VGR, so clients on the same date begin with matching random
		// sequences.
		UnityEngine.Random.seed = System.DateTime.Now.Day*79 + System.DateTime.Now.Month*31 + 23;
		Application.LoadLevel ("game");
	}
}
