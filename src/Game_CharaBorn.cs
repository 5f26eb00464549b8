/*
 * Runs a timed spawn script. During play, each frame scans charalist for rows due at the shared
 * counter cht, spawns them, and loops the counter between bstart and bloop. ListAnalyze turns a
 * row's type and codes into a position, depth and direction, and CharaBorn instantiates the
 * object, tags it and parents it here. The counter and random seed are synced over Photon.
 */
using UnityEngine;

public class Game_CharaBorn : Photon.MonoBehaviour {
    /// <summary>
    /// Each row holds the frame to spawn at, the type, and two type-specific codes (act0, act1);
    /// only the first ccnt rows are scanned.
    /// </summary>
    public static int[,] charalist = new int[32767, 4];
    public static int bstart = 0;       //bft開始時間
    public static int bloop = 0;        //bft終了時間（実際にはループ開始時間）
    public static int ccnt = 0;
    public static int cht = 0;
    /// <summary>
    /// Counts ordinary spawns so the shared spawn sound plays only on the 1st, 31st, 61st and so
    /// on.
    /// </summary>
    public static int chvc = 0;
    public Sprite[] Chr;
    private Game_FinishJudge bgFJ;
    private SoundManager soundM;

	// Use this for initialization
	void Start () {
        bgFJ = GameObject.Find("backg").GetComponent<Game_FinishJudge>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }
	
	// Update is called once per frame
	void Update () {
		//charalistを参照してChara生成
        if(Game_FinishJudge.gamef == 1)
        {
            // Every matching row fires, so rows sharing a frame spawn together in one Update.
            for (int i = 0; i < ccnt; i++)
            {
                if (cht == charalist[i, 0])
                {
                    if (charalist[i, 1] == 7)
                    {
                        soundM.sePlay(15, 0.75f);
                    }
                    else if (charalist[i, 1] == 8)
                    {
                        soundM.sePlay(16, 0.75f);
                    }
                    else
                    {
                        chvc++;
                        if (chvc % 30 == 1) soundM.sePlay(12, 0.75f);
                    }
                    ListAnalyze(charalist[i, 1], charalist[i, 2], charalist[i, 3]);
                }
            }
            // Incrementing first lets the bstart setup below run one Update before the rows for
            // frame bstart spawn.
            cht++;
            //bt開始時にライフ満タン＆敵の登場音
            if (Game_FinishJudge.gamem == 0 && cht == bstart)
            {
                soundM.bgmPlay(5, 0.75f);
                Game_FinishJudge.life = 500;
                bgFJ.DrawLife(Game_FinishJudge.life);
            }
            //bft終了時にbt開始直前へジャンプしてループ開始
            if (Game_FinishJudge.gamem == 1 && cht >= bstart - 1)
            {
                cht = 0;
            }
            // Otherwise reaching bloop wraps back to bstart, so the rows from bstart to bloop-1
            // repeat.
            if(cht >= bloop)
            {
                cht = bstart;
            }
        }
	}

    //list（敵情報）の解析とCharaBorn（敵の生成）情報の変換
    public void ListAnalyze(int num, int act0, int act1)
    {
        float x = 0;
        float y = 0;
        float z = 0;
        float dir = 0;
        // Types not listed here spawn nothing.
        switch (num)
        {
            case 0:
            case 3:
            case 6:
                // act0 0-2 means left and 3-5 means right, and act0 % 3 picks the row. For act0 4
                // this gives x 152, dir 1, y 0.
                if (Mathf.FloorToInt(act0 / 3) == 0)
                {
                    x = -152;
                    dir = 0;
                }
                else
                {
                    x = 152;
                    dir = 1;
                }
                switch (act0 % 3)
                {
                    case 0:
                        y = -152;
                        break;
                    case 1:
                        y = 0;
                        break;
                    case 2:
                        y = 152;
                        break;
                }
                // act1 sets depth in steps of 40, e.g. act1 2 gives z 100.
                z = (float)act1 * 40 + 20;
                CharaBorn(num, x, y, z, dir, 0);
                break;

            case 1:
            case 5:
                // act0 runs 0-7: the first four use the left side, and act0 % 4 picks one of four
                // heights.
                if (Mathf.FloorToInt(act0 / 4) == 0)
                {
                    x = -152;
                }
                else
                {
                    x = 152;
                }
                switch (act0 % 4)
                {
                    case 0:
                        y = -232;
                        break;
                    case 1:
                        y = -80;
                        break;
                    case 2:
                        y = 80;
                        break;
                    case 3:
                        y = 232;
                        break;
                }
                if (num == 1)
                {
                    z = 200;
                }
                else
                {
                    z = (float)act1 * 40 + 20;
                }
                // Direction combines side and lower/upper half: act0 6 gives 1*2 + 2/2 = 3, with x
                // 152 and y 80.
                CharaBorn(num, x, y, z, Mathf.FloorToInt(act0 / 4) * 2 + Mathf.FloorToInt((act0 % 4) / 2), 0);
                break;

            case 2:
            case 4:
            case 7:
                // act0 0-5 behave as for types 0, 3 and 6, but the right side uses dir 2. act0 6
                // is bottom centre with dir 1, and any larger value is top centre with dir 3.
                if (act0 < 6)
                {
                    if (Mathf.FloorToInt(act0 / 3) == 0)
                    {
                        x = -152;
                        dir = 0;
                    }
                    else
                    {
                        x = 152;
                        dir = 2;
                    }
                    switch (act0 % 3)
                    {
                        case 0:
                            y = -152;
                            break;
                        case 1:
                            y = 0;
                            break;
                        case 2:
                            y = 152;
                            break;
                    }
                }
                else
                {
                    x = 0;
                    if (act0 == 6)
                    {
                        y = -232;
                        dir = 1;
                    }
                    else
                    {
                        y = 232;
                        dir = 3;
                    }
                }
                z = (float)act1 * 40 + 20;
                CharaBorn(num, x, y, z, dir, 0);
                break;

            case 8:
                CharaBorn(num, 0, 0, 0, 0, 0);
                break;
        }
    }

    /// <summary>
    /// The tag follows the type: 9-12 get MyBeam, 14 gets Clash, and every other value, including
    /// 13, gets Ghost. The object is parented before CBorn receives the values.
    /// </summary>
    public void CharaBorn(int num, float x, float y, float z, float act0, float act1)
    {
        //Resourcesフォルダから配置A（Chara）のプレハブ取得・配置
        GameObject CharaPrefab = Resources.Load("Prefabs/Chara") as GameObject;
        GameObject CharaObject = Instantiate(CharaPrefab);
        if (num >= 9 && num < 13)
        {
            //自機の弾
            CharaObject.tag = "MyBeam";
        }
        else if(num == 14)
        {
            //当たり判定
            CharaObject.tag = "Clash";
        }
        else
        {
            //敵
            CharaObject.tag = "Ghost";
        }
        CharaObject.transform.parent = transform;
        CharaObject.GetComponent<Game_CharaCtrl>().CBorn(num,
            x,
            y,
            z,
            act0,
            act1);
    }

    public void DestroyCharas()
    {
        // Unity's Destroy takes effect after the frame, so childCount stays fixed and indexing by
        // i reaches every child.
        for (int i = 0; i < transform.childCount; i++)
            Destroy(transform.GetChild(i).gameObject);
    }

    /* Photonによるパラメータの同期 */
    void OnPhotonSerializeView(PhotonStream stream,PhotonMessageInfo info)
    {
	// The reader takes values in the order they were written, so the send and receive order must
	// match.
	if(stream.isWriting){
	    stream.SendNext(cht); /* 再生時間を送信 */
	    stream.SendNext(UnityEngine.Random.seed); /* 乱数の種を送信 乱数の値が同期 */
	}else{
	    cht=(int)stream.ReceiveNext();
	    UnityEngine.Random.seed=(int)stream.ReceiveNext(); /* 同期 */
	}
    }
}
