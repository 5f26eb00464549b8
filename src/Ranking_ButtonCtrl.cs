/*
 * Serves both the ranking and manual scenes, which differ in heading and in whether scores are
 * loaded. On the ranking scene it fetches QuickRanking, then writes the ranking text to the screen
 * 45 frames later. Any later tap fades back to title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ranking_ButtonCtrl : MonoBehaviour {

	private int pbn;									// PushButton番号
	private int pbc;									// PushButtonカウンタ
	private int ranklc;									//順位反映用カウンタ

	private SoundManager soundM;

	/* ---- 初期化 ---- */
	void Start () {
		// 見出しセット
		if (SceneManager.GetActiveScene ().name == "ranking") {
			GameObject.Find ("CharParent_SimpleMNC").GetComponent<CharParent> ().SetText("SCORE RANKING",1,1,1);
		} else {
			GameObject.Find ("CharParent_SimpleMNC").GetComponent<CharParent> ().SetText("SIMPLE MANUAL",1,1,1);
		}
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		if (!soundM.bgmCheck ()) {
			soundM.bgmPlay (0, 0.5f);
		}
		pbn = -1;
		// Starting at 46, the first tick reaches 45 and starts the fade, and title loads 45 frames
		// later.
		pbc = 46;
		if (SceneManager.GetActiveScene ().name == "ranking") {
			// The first tick turns 47 into 46 and fetches, then the text is read at 1. The manual
			// scene uses 0 and skips this; taps are ignored while it runs.
			ranklc = 47;
		} else {
			ranklc = 0;
		}
		FadeChange.isFadeIn = true;
	}

	/* ---- 画面更新 ---- */
	void Update () {
		// 順位反映
		if (ranklc > 0) {
			ranklc -= 1;
			if (ranklc == 46) {
				GameObject.Find ("QuickRanking").GetComponent<QuickRanking> ().FetchRanking(null);
			} else if (ranklc == 1) {
				GameObject.Find ("Game_Ranking").GetComponent<UnityEngine.UI.Text> ().text = GameObject.Find ("QuickRanking").GetComponent<QuickRanking> ().GetRankingByText();
			}
		// タップ待機
		} else if (pbn == -1) {
			if (Input.GetMouseButtonDown(0)) {
				soundM.sePlay (2, 0.75f);
				pbn = 0;
			}
		// タイトルへ
		} else {
			pbc -= 1;
			if (pbc == 45) {
				FadeChange.isFadeOut = true;
			// 画面切替
			} else if (pbc <= 0) {
				DontDestroyOnLoad (GameObject.Find ("SoundManager"));
				Application.LoadLevel ("title");
			}
		}
	}
}
