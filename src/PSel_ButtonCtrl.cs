/*
 * Mode-select screen: it connects to Photon and waits for a tap on one of three buttons. It then
 * blinks the pressed button, fades out and loads the room-create, room-join or title scene.
 */
using UnityEngine;

public class PSel_ButtonCtrl : MonoBehaviour {

	private int pbn;									// PushButton番号
	private int pbc;									// PushButtonカウンタ

	private Vector2 tp;									// タップ
	private Collider2D col;
	private SpriteRenderer buttonSR;
	private SoundManager soundM;
	void Start () {
		//マルチ対応
		PhotonNetwork.ConnectUsingSettings ("v1.0.0");
		PhotonNetwork.sendRate = 30;
		// マッチメイキングセット
		GameObject.Find ("CharParent_MatchMNC").GetComponent<CharParent> ().SetText("MATCH MAKING",1,1,1);
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		// BGM starts only if silent, so music carried over from the last scene keeps playing.
		if (!soundM.bgmCheck ()) {
			soundM.bgmPlay (0, 0.5f);
		}
		pbn = -1;
		pbc = 105;
		FadeChange.isFadeIn = true;
	}
	void Update () {
		// ボタン待機
		if (pbn == -1) {
			if (Input.GetMouseButtonDown(0)) {
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				if (col!=null) {
					if (col.gameObject.tag == "Button_GameI") {
						buttonSR = col.gameObject.GetComponent<SpriteRenderer> ();
						soundM.sePlay (1, 0.75f);
						pbn = 0;
					} else if (col.gameObject.tag == "Button_GameII") {
						buttonSR = col.gameObject.GetComponent<SpriteRenderer> ();
						soundM.sePlay (1, 0.75f);
						pbn = 1;
					} else if (col.gameObject.tag == "Button_OK") {
						buttonSR = col.gameObject.GetComponent<SpriteRenderer> ();
						soundM.sePlay (2, 0.75f);
						pbn = 2;
					}
				}
			}
		} else {
			// From 105: six grey/white blinks while above 45, fade at 45, scene load at 0, chosen
			// by pbn.
			pbc -= 1;
			if (pbc > 45) {
				if ((pbc-45)%10 == 9) {
					buttonSR.color = new Color(0.5f, 0.5f, 0.5f, 1);
				} else if ((pbc-45)%10 == 4) {
					buttonSR.color = new Color(1, 1, 1, 1);
				}
			} else if (pbc == 45) {
				FadeChange.isFadeOut = true;
			// 画面切替
			} else if (pbc <= 0) {
				// SoundManager survives the load so music continues.
				DontDestroyOnLoad (GameObject.Find ("SoundManager"));
				switch (pbn) {
				// ルーム作成
				case 0:
					Application.LoadLevel ("roomc");
					break;
				// ルーム入室
				case 1:
					Application.LoadLevel ("roomj");
					break;
				// タイトルへ
				case 2:
					Application.LoadLevel ("title");
					break;
				}
			}
		}
	}
}
