/*
 * Logo scene run by a frame counter: fade in on frame 1, load the character table at 100, fade out
 * at 200 and go to title at 240. It also starts a ranking fetch.
 */
using UnityEngine;

public class RogoTimer : MonoBehaviour {

	//タイマー
	int rogocnt;
	private CSVReader csvCB = new CSVReader();	// キャラData読込クラス

	/* ---- ロゴ制限時間計測 ---- */
	void Start () {
		GameObject.Find ("QuickRanking").GetComponent<QuickRanking> ().FetchRanking(null);
		rogocnt = 0;
	}
	void Update () {
		
		rogocnt++;

		if (rogocnt == 1){
			//フェードイン
			FadeChange.isFadeIn = true;
		//キャラリスト読込
		} else if (rogocnt == 100) {
			// CSV row 0 holds bstart and bloop; each later row becomes four ints in charalist, and
			// ccnt is the row count minus that header. A cell that is not a whole number makes
			// int.Parse throw.
			csvCB.CSVRead ("Stages/charalist");
			Game_CharaBorn.bstart = int.Parse (csvCB.csvDatas [0] [0]);
			Game_CharaBorn.bloop = int.Parse (csvCB.csvDatas [0] [1]);
			Game_CharaBorn.ccnt = csvCB.csvDatas.Count - 1;
			for (int ci = 0; ci < Game_CharaBorn.ccnt; ci++) {
				for (int cj = 0; cj < 4; cj++) {
					Game_CharaBorn.charalist [ci, cj] = int.Parse (csvCB.csvDatas [ci + 1] [cj]);
				}
			}
		} else if (rogocnt == 200) {
			FadeChange.isFadeOut = true;
		} else if (rogocnt == 240) {
			Application.LoadLevel ("title");
		}
	}
}
