/*
 * Saves a name and score to the store's Ranking class, and fetches the ten highest scores into a
 * kept list. Both calls report to the caller's callback. GetRankingByText only formats the kept
 * list, so read it from FetchRanking's callback to see the fresh result.
 */
using System.Collections.Generic;
using NCMB;
using UnityEngine;

public class QuickRanking : MonoBehaviour {

	private List<NCMBObject> rankingList = new List<NCMBObject> ();	// 取得済みランキング

	/* ---- スコア保存 ---- */
	public void SaveRanking (string name, int score, NCMBCallback callback) {
		NCMBObject obj = new NCMBObject ("Ranking");
		obj ["name"] = name;
		obj ["score"] = score;
		obj.SaveAsync (callback);
	}

	/* ---- 上位10件取得 ---- */
	public void FetchRanking (NCMBCallback callback) {
		NCMBQuery<NCMBObject> query = NCMBQuery<NCMBObject>.GetQuery ("Ranking");
		query.OrderByDescending ("score");
		query.Limit = 10;
		query.FindAsync ((List<NCMBObject> objList, NCMBException e) => {
			// A failed fetch keeps the list fetched before.
			if (e == null) {
				rankingList = objList;
			}
			if (callback != null) {
				callback (e);
			}
		});
	}

	/* ---- ランキング文字列 ---- */
	public string GetRankingByText () {
		string text = "";
		for (int i = 0; i < rankingList.Count; i++) {
			// The rank is the index plus one, and D5 pads the score to five digits: a first entry
			// named abc with score 42 gives "1位 abc : 00042".
			text += (i + 1) + "位 " + rankingList [i] ["name"] + " : " + System.Convert.ToInt32 (rankingList [i] ["score"]).ToString ("D5") + "\n";
		}
		return text;
	}
}
