/*
 * Drives every spawned field object: the kinds are enemy planes 0 to 6, a rescue target 7, the
 * boss 8, player beams 9 to 12, ghost beams 13 and a clash effect 14. CBorn must run first: it
 * looks up the scene objects, fills a private table of random numbers and sets each kind's
 * starting velocity and state slots. While Game_FinishJudge.gamef is 1, each Update calls the
 * kind's behaviour method, adds velocity to position, clamps it, and maps x, y and depth z onto
 * position, scale, tint and draw order. A player beam that touches a Ghost-tagged object damages
 * it, and an object pushed past depth 200 damages the player. Photon syncs position, velocity,
 * state, frame count, life and the random counter.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Deriving from Photon's MonoBehaviour gives the class the OnPhotonSerializeView callback used at
/// the bottom, alongside Unity's Update and OnTriggerStay2D.
/// </summary>
public class Game_CharaCtrl : Photon.MonoBehaviour {

    // 個体番号を管理
    int chn;

    // フィールド上での位置を管理
    float chx;
    /// <summary>
    /// Field coordinates are in hundredths of a world unit, because position is written as chx/100
    /// and chy/100; x is clamped to ±104 or ±120 and objects are removed past ±152.
    /// </summary>
    float chy;
    /// <summary>
    /// Depth doubles as size: scale is chz/10000, so z 100 draws at 0.01. It never goes below 0,
    /// and any kind but 14 that passes 200 is removed and hurts the player.
    /// </summary>
    float chz;

    // フィールド上での速度を管理
    float chvx;
    /// <summary>
    /// Velocities are added to position once per Update, so they are per frame, not per second, and
    /// depend on frame rate.
    /// </summary>
    float chvy;
    float chvz;

    // 課題シーンの表示フラグを管理
    bool chvf;

    // 個体の状態を管理
    bool chdie;

    // 個体の画像を管理
    int cht;

    // 被ダメージでの残りライフを管理
    int chlife;

    // 被ダメージ時の画像を管理
    int chd;

    // 乱数の呼び出し回数を管理
    int rnc;

    int anic;
    int anit;

    // 個体の各変数を管理
    float[] cha = new float[8];

    // 乱数列を管理
    float[] rnl = new float[50];

    // 自機オブジェクトを設定
    GameObject[] myGO = new GameObject[4];

    // 課題描画スクリプトを設定
    Game_FinishJudge bgFJ;

    // 個体制御スクリプトを設定
    Game_CharaBorn cpCB;

    // SpriteRendererを設定
    SpriteRenderer chSR;

    // CircleCollider2Dを設定
    CircleCollider2D chCC;

    // サウンドマネージャーを設定
    SoundManager soundM;
    
    // 個体の動作を初期設定
    public void CBorn (int num, float x, float y, float z, float act0, float act1) {
        // These name lookups run on every spawn, and a missing object or component makes the
        // chained GetComponent call throw a NullReferenceException.
        bgFJ = GameObject.Find("backg").GetComponent<Game_FinishJudge>();
        cpCB = GameObject.Find("CharaParent").GetComponent<Game_CharaBorn>();
        chSR = this.gameObject.GetComponent<SpriteRenderer>();
        chCC = this.gameObject.GetComponent<CircleCollider2D>();
        // The four slots are indexed by beam kind minus 9 when a kill is credited, and by the
        // Photon player ID minus 1 when damage is applied online.
        myGO[0] = GameObject.Find("My_0");
        myGO[1] = GameObject.Find("My_1");
        myGO[2] = GameObject.Find("My_2");
        myGO[3] = GameObject.Find("My_3");
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // 番号をリスト通りに設定
        // 引数の番号を代入
        this.chn = num;

        // フィールド上での位置を初期化
        this.chx = x;
        this.chy = y;
        this.chz = z;

        // フィールド上での速度を初期化
        this.chvx = 0f;
        this.chvy = 0f;
        this.chvz = 0f;

        // 課題シーンの表示フラグを初期化
        this.chvf = num < 7 && Game_CharaBorn.chvc % 20 == 1;

        // 状態を初期化
        this.chdie = false;

        // 個体の各変数を初期化
        for(int i=0; i<8; i++){
            // Slot use depends on the kind. cha[1] is usually the phase and cha[2] a countdown.
            // cha[3] holds a heading in degrees or a target x. cha[0] holds a side flag or the
            // boss's move timer, and for beams it becomes 1 once the beam is used up.
            this.cha[i] = 0f;
        }

        // 画像を初期化
        this.cht = 0;

        // 被ダメージでのライフを通常に設定
        if(num == 3){
            // Hits needed to kill: kind 3 takes 3, kind 6 takes 5 and all others 1. The boss's
            // chlife is never checked, because its hits feed the shared life instead.
            this.chlife = 3;
        }else if(num == 6){
            this.chlife = 5;
        }else{
            this.chlife = 1;
        }

        // 被ダメージ時の画像を初期化
        this.chd = 0;
        
        // 乱数列を初期化
        this.rnc = 0;
        // The table is filled before the switch because several cases already draw from it through
        // RRange. Resetting rnc to 0 makes the first draw read rnl[0].
        for(int i=0; i<50; i++){
            this.rnl[i] = Random.value;
        }

        // 行動パターンで分岐
        switch(num){
            // act0 0 sends the plane right and any other value sends it left. cha[3] is an x from
            // -100 to 100 that Red waits to pass before firing.
            case 0: // 黄色プレーンは右に直線移動、左移動パターン
                if(act0 == 0){
                    this.chvx = 0.75f;
                }else{
                    this.chvx = -0.75f;
                }
                this.cha[1] = 0f;
                this.cha[2] = 0f;
                this.cha[3] = this.RRange(-100,101);
                break;

            case 1: // 白プレーンは右に斜め移動、左に斜め移動
                // act0 packs two sign bits: floor(act0/2) picks the sign of x and act0 mod 2 the
                // sign of y. For example, 3 gives -0.75 for both. chvz -0.75 brings the plane in
                // until Yellow reacts at z 40.
                if(Mathf.FloorToInt(act0/2f) == 0){
                    this.chvx = 0.75f;
                }else{
                    this.chvx = -0.75f;
                }
                if(act0%2f == 0){
                    this.chvy = 0.75f;
                }else{
                    this.chvy = -0.75f;
                }
                this.chvz = -0.75f;
                this.cha[1] = 0f;
                this.cha[2] = 0f;
                break;

            case 2: // 青プレーンと救助対象は下からのプレーヤー狙い撃ち
            case 7:
                // act0 values 0 to 3 pick a heading of 0, 90, 180 or 270 degrees, and any other
                // value leaves cha[3] at 0. Phase 2 with a 90-frame timer holds this straight
                // course before Blue starts turning.
                switch((int)act0){
                    case 0:
                        this.cha[3] = 0;
                        break;
                    case 1:
                        this.cha[3] = 90f;
                        break;
                    case 2:
                        this.cha[3] = 180f;
                        break;
                    case 3:
                        this.cha[3] = 270f;
                        break;
                }
                // Degrees are converted to radians. Heading 90 gives chvx cos(π/2)·1.25, which is
                // about 0, and chvy 1.25.
                this.chvx = Mathf.Cos(this.cha[3]/180f*Mathf.PI)*1.25f;
                this.chvy = Mathf.Sin(this.cha[3]/180f*Mathf.PI)*1.25f;
                this.cha[1] = 2f;
                this.cha[2] = 90f;
                break;

            case 3: // 緑プレーンは左右からの連続撃ち込み
                // cha[0] remembers the starting side. The speed is 3.25 plus 0.25 times 0 to 8, so
                // it ranges from 3.25 to 5.25. Green's phase 2 then brakes it by 1/16 per frame.
                if(act0 == 0){
                    this.cha[0] = 0f;
                    this.chvx = this.RRange(0,9)*0.25f+3.25f;
                }else{
                    this.cha[0] = 1f;
                    this.chvx = -(this.RRange(0,9)*0.25f+3.25f);
                }
                this.cha[1] = 2f;
                this.cha[2] = 0f;
                break;

            case 4: // 水色プレーンが要素別のプレーヤー狙い撃ち
                // The plane starts moving along one axis at 4.5 and waits 25 frames in Cyan's
                // phase 1 before its turning phase begins.
                this.cha[0] = act0;
                switch((int)act0){
                    case 0: // 赤弾
                        this.chvx = 4.5f;
                        break;
                    case 1: // 緑弾
                        this.chvy = 4.5f;
                        break;
                    case 2: // 青弾
                        this.chvx = -4.5f;
                        break;
                    case 3: // 黄弾
                        this.chvy = -4.5f;
                        break;
                }
                this.cha[1] = 1f;
                this.cha[2] = 25f;
                break;

            case 5: // 紫プレーンは斜めからの連続撃ち込み
                // The signs use the same encoding as kind 1, and cha[0] counts the negative
                // components, with 2 folded back to 0. So cha[0] is 0 when both signs match and 1
                // when they differ; act0 2 gives x -2.25, y +2.25 and cha[0] 1. The straight leg
                // then lasts 60 to 90 frames.
                if(Mathf.FloorToInt(act0/2f) == 0){
                    this.chvx = 2.25f;
                }else{
                    this.chvx = -2.25f;
                    this.cha[0] += 1f;
                }
                if(act0%2f == 0){
                    this.chvy = 2.25f;
                }else{
                    this.chvy = -2.25f;
                    this.cha[0] += 1f;
                }
                if(this.cha[0] == 2f) this.cha[0] = 0f;
                this.cha[1] = 1f;
                this.cha[2] = this.RRange(60,91);
                break;

            case 6: // ピンクプレーンは画面端からの移動
                // cha[0] records the side for Pink's exit test. The 72-frame timer drops before
                // each check, so shots fall at 55, 37, 19 and 1, four in all.
                if(act0 == 0){
                    this.cha[0] = 0f;
                    this.chvx = 2.25f;
                }else{
                    this.cha[0] = 1f;
                    this.chvx = -2.25f;
                }
                this.cha[1] = 0f;
                this.cha[2] = 72f;
                break;

            case 8: // ボス機は画面中央から伸びるように出現
                // The boss grows through depth alone. Starting from z 0 at 2 per frame, it reaches
                // the z 100 that ends Boss phase 0 after 50 frames.
                this.chvz = 2f;
                this.cha[1] = 0f;
                this.cha[2] = 0f;
                break;

            case 9: // 自機ビームは後方に移動
            case 10:
            case 11:
            case 12:
                // Player beams recede at 4 per frame. A beam spawned at z 100 is clamped to 0
                // after 25 frames, and MyBeam removes it on the next Update.
                this.chvz = -4f;
                break;

            case 13: // 幽霊ビームは一方向に拡散しながら出現
                // act0 mod 16 picks one of 16 headings 22.5 degrees apart, and act1 sets the speed
                // at 0.25 per unit. For example, act0 20 gives heading 90, chvy act1·0.25 and fast
                // depth 2.5, because 20 is not below 16.
                this.chvx = Mathf.Cos(act0 % 16f * 22.5f / 180f * Mathf.PI) * act1 * 0.25f;
                this.chvy = Mathf.Sin(act0 % 16f * 22.5f / 180f * Mathf.PI) * act1 * 0.25f;
                if(act0 < 16){
                    this.chvz = 0.5f;
                }else{
                    this.chvz = 2.5f;
                }
                break;
        }

        // 初期画像を設定
        if(9 <= num && num < 13){
            // Kinds 0 to 8 own four sprites each from Chr[num*4]: base, alternate (+1), hit (+2)
            // and clear (+3). Beams 9 to 12 map to 37 to 40, kind 13 to 41 and kind 14 to 42.
            this.chSR.sprite = cpCB.Chr[num-9+37];
        }else if(num == 13){
            this.chSR.sprite = cpCB.Chr[41];
        }else if(num == 14){
            this.chSR.sprite = cpCB.Chr[42];
        }else{
            this.chSR.sprite = cpCB.Chr[num*4];
        }

        // 個体の当たり判定を設定
        if(num == 8){ // ボス機
            this.chCC.radius = 35f;
        }else if(9 <= num && num < 13){ // 自機ビーム
            // Radius times scale is 11/(z/100) · z/10000 = 0.11, so the beam's hit area keeps the
            // same world size at any depth. The 0.03125 floor avoids dividing by zero at z 0,
            // where the radius becomes 352.
            this.chCC.radius = 11f / Mathf.Max(0.03125f, (z / 100f));
        }else{
            this.chCC.radius = 19f;
        }

        // 座標を移動
        this.transform.position = new Vector3(x/100f,y/100f,0f);

        // 大きさを変更
        this.transform.localScale = new Vector3(z/10000f, z/10000f, 1f);

        // 色を変更
        this.chSR.color = new Color(Mathf.Min(1f,z/300f+0.25f),Mathf.Min(1f,z/300f+0.25f),Mathf.Min(1f,z/300f+0.25f));

        // 重なり順番を変更
        this.chSR.sortingOrder = Mathf.FloorToInt(z)+1;
    }

    // 個体の動作を毎フレームごとに変更
	void Update () {

        // ua scales the penalty when something crosses depth 200: 1 for a ghost beam (−10 life)
        // and 5 for anything else (−50).
        int ua = 0;


        // ゲームが継続中の場合
        if(Game_FinishJudge.gamef == 1){
            // 存在中の場合
            if(!this.chdie){

                // 行動パターンで分岐
                switch(chn){
                    case 0: // 赤プレーン
                        this.Red();
                        break;
                    case 1: // 黄色プレーン
                        this.Yellow();
                        break;
                    case 2: // 青プレーン
                    case 7: // 救助対象
                        this.Blue();
                        break;
                    case 3: // 緑プレーン
                        this.Green();
                        break;
                    case 4: // 水色プレーン
                        this.Cyan();
                        break;
                    case 5: // 紫プレーン
                        this.Purple();
                        break;
                    case 6: // ピンクプレーン
                        this.Pink();
                        break;
                    case 8: // ボス機
                        this.Boss();
                        break;
                    case 9: // 自機ビーム
                    case 10:
                    case 11:
                    case 12:
                        this.MyBeam();
                        break;
                    case 13: // 幽霊ビーム
                        this.GhBeam();
                        break;
                    case 14: // ビーム衝突判定
                        this.Clash();
                        break;
                }
            }else{ // 断末魔中の場合

                // 動きを停止
                chvx = 0f;
                chvy = 0f;
                chvz = 0f;

                // ボス機の場合
                if(chn == 8){
                    this.chSR.sprite = cpCB.Chr[35]; // 断末魔画像を設定

                    // 大爆発前
                    if(chd > 180 && (chd-180) % 12 == 0){
                        soundM.sePlay(9, 0.75f);
                        cpCB.CharaBorn(14,chx+this.RRange(-24,25)*(chz/100f),chy+this.RRange(-24,25)*(chz/100f),chz+1f,0f,0f);
                    }

                    // 大爆発時
                    if(chd == 180){
                        soundM.bgmStop();
                        soundM.sePlay(11, 0.75f);
                        cpCB.CharaBorn(14,chx,chy,chz*2+1f,0f,0f);
                        this.GetComponent<SpriteRenderer>().enabled = false;
                    }
                
                    // 断末魔終了
                    if(chd <= 0){                        
                        // Setting gamef to 2 after the end-screen updates freezes all objects, and
                        // returning right after Destroy skips the position writes for this frame.
                        GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.8f, 1.44f, 0f);
                        GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("ALL CLEAR!!",0.75f,0.75f,0f);
                        GameObject.Find("backg").GetComponent<SpriteRenderer>().color = new Color(0.75f,0.75f,0.75f);
                        GameObject.Find("StaffRoll").GetComponent<Text>().enabled = true;
                        bgFJ.ShowButton(Game_FinishJudge.gamem);
                        soundM.bgmPlay(6, 0.5f);
                        
                        Game_FinishJudge.pbn = -1;
                        Game_FinishJudge.pbc = 105;
                        Game_FinishJudge.gamef = 2;

                        Destroy(this.gameObject);
                        return;
                    } 
                }else{
                    // 敵機とボスショットはやられ画像を設定
                    if(chn < 8){
                        // Only kinds below 8 have a hit sprite at offset +2. The other kinds keep
                        // their current picture while dying.
                        this.chSR.sprite = cpCB.Chr[chn*4+2];
                    }
                
                    // やられ終了
                    if(chd <= 0){
                        // When the countdown ends, the object requests kind 14 at its own spot and
                        // depth, then removes itself.
                        soundM.sePlay(9, 0.75f);
                        cpCB.CharaBorn(14,chx,chy,chz,0f,0f);
                        
                        Destroy(this.gameObject);
                        return;
                    }
                }
            }

            // 計算した場所へ移動
            chx += chvx;
            chy += chvy;
            chz += chvz;

            // 射程距離を決める
            if ((chn == 2 || chn == 7) && (cha[1] == 0 || cha[1] == 1) ||
                 (chn == 4 && cha[1] == 0) || chn == 8 ) {
                if (chx < -104) chx = -104;
                else if (chx > 104) chx = 104;
                if (chy < -184) chy = -184;
                else if (chy > 184) chy = 184;
            }else if(chn == 13){
                if (chx < -120) chx = -120;
                else if (chx > 120) chx = 120;
                if (chy < -200) chy = -200;
                else if (chy > 200) chy = 200;
            }
            // Capping kind 7 at depth 200 means the rescue target never reaches the over-200 test
            // below and so never damages the player.
            if (chz < 0) chz = 0;
            if (chn == 7 && chz > 200) chz = 200;
            
            // 個体の当たり判定を設定
            if(9 <= chn && chn < 13){ // 自機ビーム
                // Beams change depth every frame, so their radius is recomputed with the same
                // constant-size formula used in CBorn.
                this.chCC.radius = 11f / Mathf.Max(0.03125f, (chz / 100f));
            }

            // 座標を移動
            this.transform.position = new Vector3(chx/100f,chy/100f,0f);

            // 大きさを変更
            this.transform.localScale = new Vector3(chz/10000f, chz/10000f, 1f);

            // 左右に反転
            if(chn < 7 || chn == 8){
                // The sprite mirrors for frames 15 to 29 of every 30, which gives a 30-frame
                // wobble.
                this.chSR.flipX = cht%30 >= 15;
            }

            // 色を変更
            this.chSR.color = new Color(Mathf.Min(1f,chz/300f+0.25f)*(1f-Mathf.Ceil(chd/1200f)/4f),
                                         Mathf.Min(1f,chz/300f+0.25f)*(1f-Mathf.Ceil(chd/1200f)/4f),
                                         Mathf.Min(1f,chz/300f+0.25f)*(1f-Mathf.Ceil(chd/1200f)/4f));

            // 重なり順番を変更
            this.chSR.sortingOrder = Mathf.FloorToInt(chz)+1;

            // 射程距離によって消滅
            if(chz > 200 && chn != 14){
                if(chn == 13){
                    ua = 1;
                    soundM.sePlay(5, 0.75f);
                }else{
                    ua = 5;
                    soundM.sePlay(6, 0.75f);
                }

                // オフラインの場合
                if(Game_FinishJudge.gamem == 0){

                    // 自機の被ダメージを設定
                    myGO[0].GetComponent<Game_MyCtrl>().DamageSet(10);

                    // 課題の描画を変更
                    Game_FinishJudge.life = Mathf.Max(0, Game_FinishJudge.life - ua*10);
                    bgFJ.DrawLife(Game_FinishJudge.life);

                    // ゲームオーバーを決める
                    if(Game_FinishJudge.life <= 0){

                        // ゲームオーバー時の処理
                        GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.64f, 0f, 0f);
                        GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("GAME OVER",0.75f,0f,0.75f);
                        soundM.bgmPlay(3, 0.5f);
                        // The sound choice uses the same Game_CharaBorn.cht < bstart test that
                        // gates kill bonuses.
                        if(Game_CharaBorn.cht < Game_CharaBorn.bstart){
                            soundM.sePlay(14, 0.75f);
                        }else{
                            soundM.sePlay(18, 0.75f);
                        }

                        // Game over sets gamef 3 and a 360 countdown in Game_FinishJudge, and
                        // resets pbn and pbc the same way the boss's end does.
                        Game_FinishJudge.pbn = -1;
                        Game_FinishJudge.pbc = 105;
                        Game_FinishJudge.gamef = 3;
                        Game_FinishJudge.cdown = 360;
                    }

                }else{ // オンラインの場合

                    // 自機の被ダメージを設定
                    myGO[PhotonNetwork.player.ID - 1].GetComponent<Game_MyCtrl>().DamageSet(10);
                }

                // 消滅処理
                cpCB.CharaBorn(14,chx,chy,200f,0f,0f);
                Destroy(this.gameObject);
                return;


            }else{
                // 画像切り替え
                cht++;

                // 被ダメージ時の画像遷移時間
                if(chd > 0){
                    // chd is both the 4-frame hit flash and the death timer, so it stops at 0.
                    chd--;
                }
            }

        }else{

            // 敵機とボスショットはクリア画像を設定
            if(chn < 8){
                // Once play stops, the move step is skipped, so everything freezes in place. Kinds
                // below 8 show their +3 sprite and the boss shows Chr[36].
                this.chSR.sprite = cpCB.Chr[chn*4+3];
            }else if(chn == 8){
                this.chSR.sprite = cpCB.Chr[36];
            }

            // 左右に反転
            if(chn < 7 || chn == 8){
                this.chSR.flipX = cht%30 >= 15;
            }

            // 画像切り替え
            cht++;

            // 被ダメージ時の処理
            if(chd > 0){
                chd--;
            }
        }
	}

    /// <summary>
    /// Kind 0 starts with cha[2] 0. On the first frame after chx passes cha[3], the timer is set to
    /// 16 and then drops only while above 1. It therefore stops at 1 and never returns to 0, so the
    /// shot at 11 happens exactly once.
    /// </summary>
    void Red(){
        if(this.cha[2] > 1){
            this.cha[2]--;
        }

        if(this.cha[2] <= 0){
            if((chvx < 0 && this.chx < this.cha[3]) ||
                 (chvx >= 0 && this.chx >= this.cha[3])){
                this.cha[2] = 16;
            }
        }

        // 弾幕制御
        if(this.cha[2] == 11){
            soundM.sePlay(7, 0.75f);
            cpCB.CharaBorn(13,chx,chy,chz,0f,0f);
        }

        // 画面外での消滅処理
        if((chvx < 0 && this.chx < -152) ||
             (chvx >= 0 && chx > 152)){
            Destroy(this.gameObject);
            return;
        }else{
            // 画像遷移
            if(this.cha[2] > 1){
                // The +1 sprite shows for the 15 frames the timer runs from 16 down to 2.
                this.chSR.sprite = cpCB.Chr[chn*4+1];
            }else{
                this.chSR.sprite = cpCB.Chr[chn*4];
            }
        }

    }

    /// <summary>
    /// Phase 0 waits for kind 1's approach to bring it to depth 40, which takes 80 frames from z
    /// 100. It then drifts 30 frames on a heading drawn from the private table, stops, and recedes
    /// at 1.5 until it crosses depth 200 and damages the player.
    /// </summary>
    void Yellow(){
        switch((int)this.cha[1]){
            case 0: // 目標の座標設定
                if(this.chz <= 40){
                    float r = RValue()*Mathf.PI*2;
                    this.cha[1] = 1;
                    this.cha[2] = 30;
                    chvx = Mathf.Cos(r)*1.25f;
                    chvy = Mathf.Sin(r)*1.25f;
                    chvz = 0f;
                }
                break;

            case 1: // 停止処理
                this.cha[2]--;
                if(this.cha[2] <= 0){
                    this.cha[1] = 2;
                    this.cha[2] = 0;
                    chvx = 0f;
                    chvy = 0f;
                    chvz = 1.5f;
                }
                break;

            case 2: // 遠方向へ移動
                break;
        }

        // 画像遷移
        this.chSR.sprite = cpCB.Chr[chn*4];
    }

    /// <summary>
    /// Kinds 2 and 7 spend their first 90 frames in phase 2, which then picks phase 0 or 1 at
    /// random. Those phases turn the heading 5 degrees per frame, with 355 standing for −5 so the
    /// modulo stays positive. Each new turn period lasts 30 to 180 frames, from RRange(0,31)·5+30.
    /// </summary>
    void Blue(){
        switch((int)this.cha[1]){
            case 0:
            case 1:
                this.cha[2]--;

                if(this.cha[1] == 0f){ // 反時計回りに回転
                    this.cha[3] = (this.cha[3]+5)%360;
                }else{ // 時計回りに回転
                    this.cha[3] = (this.cha[3]+355)%360;
                }
                chvx = Mathf.Cos(this.cha[3]/180f*Mathf.PI)*1.25f;
                chvy = Mathf.Sin(this.cha[3]/180f*Mathf.PI)*1.25f;

                // After 600 frames of life it switches to phase 3 and keeps its last velocity.
                // Phase 3 is not clamped, so it can leave the field and be removed.
                if(this.cht >= 600){ // 大きいプレーンはゆらゆら回転
                    this.cha[1] = 3;
                    this.cha[2] = 0;
                }else if(this.cha[2] <= 0){ // 小さいプレーンは回転方向を切り替える
                    if(cha[1] == 0f){
                        cha[1] = 1f;
                    }else{
                        cha[1] = 0f;
                    }
                    this.cha[2] = this.RRange(0,31)*5+30;
                }
                break;

            case 2: // 大きいプレーンの回転方向を切り替える
                this.cha[2]--;
                if(this.cha[2] <= 0){
                    this.cha[1] = this.RRange(0,2);
                    this.cha[2] = this.RRange(0,31)*5+30;
                }
                break;

            case 3: // 大きいプレーンの画面外での消滅処理
                if(this.chx < -152f || 152f < this.chx || this.chy < -232f || 232f < this.chy){
                    Destroy(this.gameObject);
                    return;
                }
                break;
        }

        // 画像遷移
        if(this.chn == 2){
            this.chSR.sprite = cpCB.Chr[chn*4];
        }else{
            // Only the rescue target alternates sprites, every 15 frames; kind 2 always shows its
            // base frame.
            if(this.cht%30 < 15){
                this.chSR.sprite = cpCB.Chr[chn*4];
            }else{
                this.chSR.sprite = cpCB.Chr[chn*4+1];
            }
        }
    }

    /// <summary>
    /// Kind 3 starts in phase 2, braking by 1/16 per frame until its velocity has reversed past
    /// 0.5. From 3.25 that takes 61 frames. It then circles at 3.25 with an 8-degree step, a full
    /// loop every 45 frames, while approaching in depth at 0.75.
    /// </summary>
    void Green(){
        switch((int)this.cha[1]){
            case 0:
            case 1:
                this.cha[2]--;

                if(this.cha[1] == 0f){ // 反時計回りに回転
                    this.cha[3] = (this.cha[3]+8)%360;
                }else{ // 時計回りに回転
                    this.cha[3] = (this.cha[3]+352)%360;
                }
                chvx = Mathf.Cos(this.cha[3]/180f*Mathf.PI)*3.25f;
                chvy = Mathf.Sin(this.cha[3]/180f*Mathf.PI)*3.25f;
                break;

            case 2: // 画面端へ向かう
                if(this.cha[0] == 0){
                    chvx -= 1f/16f;
                    if(chvx < -0.5f){
                        this.cha[1] = this.RRange(0,2);
                        // The heading is set to match the reversed motion: a plane that began on
                        // side 0 is now moving left, which is 180 degrees.
                        this.cha[3] = 180f;
                        chvz = 0.75f;
                    }
                }else{
                    chvx += 1f/16f;
                    if(0.5f < chvx){
                        this.cha[1] = this.RRange(0,2);
                        this.cha[3] = 0f;
                        chvz = 0.75f;
                    }
                }
                break;
        }

        // 画像遷移
        this.chSR.sprite = cpCB.Chr[chn*4];
    }

    /// <summary>
    /// Kind 4 moves along one axis. Every 15 frames of its countdown it turns, and it fires on
    /// multiples of 30. The countdown is 45 to 195, from RRange(1,7)·30+15. With 45, it fires and
    /// turns at 30, turns at 15, and at 0 fires before taking its exit turn.
    /// </summary>
    void Cyan(){
        switch((int)this.cha[1]){
            case 0:
                this.cha[2]--;

                // 弾幕制御
                if(this.cha[2] % 15 == 0){
                    if(this.cha[2] % 30 == 0){
                        soundM.sePlay(7, 0.75f);
                        cpCB.CharaBorn(13,chx,chy,chz,0f,0f);
                    }

                    int a;

                    // The exit turn always leaves it moving in the x–y plane, so phase 2 can carry
                    // it past the removal bounds. Only phase 0 is clamped.
                    if(this.cha[2] <= 0){
                        this.cha[1] = 2;
                        this.cha[2] = 0;
                        if(chvx != 0){
                            a = this.RRange(0,2);
                            switch(a){
                                case 0: // 上方向
                                    chvx = 0f;
                                    chvy = 4.5f;
                                    break;

                                case 1: // 下方向
                                    chvx = 0f;
                                    chvy = -4.5f;
                                    break;
                            }
                        }else if(chvy != 0){
                            a = this.RRange(0,2);
                            switch(a){
                                case 0: // 右方向
                                    chvy = 0f;
                                    chvx = 4.5f;
                                    break;

                                case 1: // 左方向
                                    chvy = 0f;
                                    chvx = -4.5f;
                                    break;
                            }
                        }else{
                            a = this.RRange(0,4);
                            switch(a){
                                case 0: // 右方向
                                    chvz = 0f;
                                    chvx = 4.5f;
                                    break;

                                case 1: // 左方向
                                    chvz = 0f;
                                    chvx = -4.5f;
                                    break;

                                case 2: // 上方向
                                    chvz = 0f;
                                    chvy = 4.5f;
                                    break;

                                case 3: // 下方向
                                    chvz = 0f;
                                    chvy = -4.5f;
                                    break;
                            }
                        }
                    }else{ // 直進との2方向攻撃
                        // The mid-run turn picks one of the other axes; a depth move of +4.5 can
                        // carry it past 200 and into the player.
                        a = this.RRange(0,4);
                        if(chvx != 0){
                            switch(a){
                                case 0:
                                    chvx = 0f;
                                    chvy = 4.5f;
                                    break;
                                case 1:
                                    chvx = 0f;
                                    chvy = -4.5f;
                                    break;
                                case 2:
                                    chvx = 0f;
                                    chvz = 4.5f;
                                    break;
                                case 3:
                                    chvx = 0f;
                                    chvz = -4.5f;
                                    break;
                            }
                        }else if(chvy != 0){
                            switch(a){
                                case 0:
                                    chvy = 0f;
                                    chvx = 4.5f;
                                    break;
                                case 1:
                                    chvy = 0f;
                                    chvx = -4.5f;
                                    break;
                                case 2:
                                    chvy = 0f;
                                    chvz = 4.5f;
                                    break;
                                case 3:
                                    chvy = 0f;
                                    chvz = -4.5f;
                                    break;
                            }
                        }else{
                            switch(a){
                                case 0:
                                    chvz = 0f;
                                    chvx = 4.5f;
                                    break;
                                case 1:
                                    chvz = 0f;
                                    chvx = -4.5f;
                                    break;
                                case 2:
                                    chvz = 0f;
                                    chvy = 4.5f;
                                    break;
                                case 3:
                                    chvz = 0f;
                                    chvy = -4.5f;
                                    break;
                            }
                        }
                    }
                }
                break;

            case 1: // 反射時の恒常状態遷移
                this.cha[2]--;
                if(this.cha[2] <= 0){
                    this.cha[1] = 0;
                    // This runs once, on kind 4's first 25-frame wait; phase 0 never sets phase 1
                    // again.
                    this.cha[2] = this.RRange(1,7)*30+15;
                }
                break;

            case 2: // 遠方へ移動
                if(this.chx < -152f || 152f < this.chx || this.chy < -232f || 232f < this.chy){
                    Destroy(this.gameObject);
                    return;
                }
                break;
        }

        // 画像遷移
        if(this.cha[1] == 0){
            this.chSR.sprite = cpCB.Chr[chn*4+1];
        }else{
            this.chSR.sprite = cpCB.Chr[chn*4];
        }
    }

    /// <summary>
    /// Kind 5 first flies straight in phase 1. Phase 0 then spirals at 4.5, with a full loop every
    /// 36 frames, firing whenever the countdown is a multiple of 13. Finally phase 2 drifts outward
    /// in depth until the plane is off-field.
    /// </summary>
    void Purple(){
        switch((int)this.cha[1]){
            case 0: // 螺旋運動
                this.cha[2]--;

                if(this.cha[0] == 0f){ // 反時計回りに回転
                    this.cha[3] = (this.cha[3]+10)%360;
                }else{ // 時計回りに回転
                    this.cha[3] = (this.cha[3]+350)%360;
                }
                chvx = Mathf.Cos(this.cha[3]/180f*Mathf.PI)*4.5f;
                chvy = Mathf.Sin(this.cha[3]/180f*Mathf.PI)*4.5f;

                // 弾幕制御
                if(this.cha[2] % 13 == 0){
                    soundM.sePlay(7, 0.75f);
                    cpCB.CharaBorn(13,chx,chy,chz,0f,0f);
                }

                if(this.cha[2] <= 0){
                    this.cha[1] = 2;
                    this.cha[2] = 0;
                    chvz = 0.25f;
                }
                break;

            case 1: // 反射時の恒常状態遷移
                this.cha[2]--;
                if(this.cha[2] <= 0){
                    this.cha[1] = 0;
                    this.cha[2] = this.RRange(5,15)*13;
                    // The spiral starts along the current straight heading. atan2 can return a
                    // negative angle, such as −45 for x 2.25 and y −2.25; the modulo keeps that
                    // sign, which cos and sin accept.
                    this.cha[3] = Mathf.Atan2(chvy,chvx)*180f/Mathf.PI;
                    chvz = -0.25f;
                }
                break;

            case 2: // 遠方へ移動
                if(this.chx < -152f || 152f < this.chx || this.chy < -232f || 232f < this.chy){
                    Destroy(this.gameObject);
                    return;
                }
                break;
        }

        // 画像遷移
        if(this.cha[1] == 0){
            this.chSR.sprite = cpCB.Chr[chn*4+1];
        }else{
            this.chSR.sprite = cpCB.Chr[chn*4];
        }
    }

    /// <summary>
    /// The plane moves for 72 frames, then brakes by 0.0625 per frame, which reverses a 2.25 speed
    /// in 36 frames, and leaves past the edge behind it.
    /// </summary>
    void Pink(){
        if(this.cha[2] > 0){
            this.cha[2]--;
        }

        // 弾幕制御
        if(this.cha[2] % 18 == 1){
            soundM.sePlay(7, 0.75f);
            cpCB.CharaBorn(13,chx,chy,chz,0f,0f);
        }

        if(this.cha[0] == 0f){
            if(this.cha[2] <= 0) chvx -= 0.0625f;
            if(this.chx < -152f){
                Destroy(this.gameObject);
                return;
            }
        }else{
            if(this.cha[2] <= 0) chvx += 0.0625f;
            if(152f < this.chx ){
                Destroy(this.gameObject);
                return;
            }
        }

        // 画像遷移
        if(this.cha[2] > 0){
            this.chSR.sprite = cpCB.Chr[chn*4+1];
        }else{
            this.chSR.sprite = cpCB.Chr[chn*4];
        }
    }

    /// <summary>
    /// The boss grows until depth 100, then alternates between phase 1 and an attack phase, which
    /// the existing comment describes. All the while it glides toward random targets.
    /// </summary>
    void Boss(){
        int i;


        switch((int)this.cha[1]){
            case 0: // 出現時はスケール変化のみ
                if(chz >= 100f){
                    this.cha[1] = 1f;
                    // Setting the countdown to 1 makes phase 1 choose its first attack on the next
                    // frame.
                    this.cha[2] = 1f;
                    // cha[0] is the move timer in frames. Dividing the distance by it makes the
                    // boss reach the target when the timer ends. For example, going from x 0 to 60
                    // over 120 frames moves it 0.5 per frame.
                    this.cha[0] = Random.Range(60,181);
                    chvx = (Random.Range(-104,105) - chx)/this.cha[0];
                    chvy = (Random.Range(-184,185) - chy)/this.cha[0];
                    chvz = (Random.Range(50,151) - chz)/this.cha[0];
                }
                break;

            case 1: // 移動しながら初期に戻る
                this.cha[2]--;
                if(this.cha[2] <= 0){
                    if(Random.value < 0.5){
                        // Half the time it uses a formation attack from 2..8, and the other half a
                        // direct pattern from 9..12. Random.Range(int, int) excludes the upper bound.
                        this.cha[1] = Random.Range(2,9);
                        this.cha[2] = 30f;
                    }else{
                        this.cha[1] = Random.Range(9,13);
                        switch((int)this.cha[1]){
                            case 9:
                            case 10:
                                this.cha[2] = 30f;
                                break;
                            case 11:
                                this.cha[2] = 70f;
                                break;
                            case 12:
                                this.cha[2] = 120f;
                                chvx = 0f;
                                chvy = 0f;
                                chvz = 0f;
                                break;
                                                            
                        }
                    }

                }
            break;

            case 2: case 3: case 4: case 5: case 6: case 7: case 8: // 全体攻撃
                this.cha[2]--;

                // 弾幕制御
                if(this.cha[2] == 10f){
                    switch((int)this.cha[1]){
                        case 2: // 円→上・下・円     の混合攻撃
                        case 4:
                        case 5:
                        case 6:
                        case 8:
                            cpCB.ListAnalyze(((int)this.cha[1])-2,Random.Range(0,3),Random.Range(1,4));
                            cpCB.ListAnalyze(((int)this.cha[1])-2,Random.Range(3,6),Random.Range(1,4));
                            break;

                        case 3: // 円→放射→上・下
                        case 7:
                            cpCB.ListAnalyze(((int)this.cha[1])-2,Random.Range(0,4),Random.Range(1,4));
                            cpCB.ListAnalyze(((int)this.cha[1])-2,Random.Range(4,8),Random.Range(1,4));
                            break;
                    }
                }

                if(this.cha[2] <= 0){
                    this.cha[1] = 1f;
                    // Each attack is followed by a 180-frame move before the next choice.
                    this.cha[2] = 180f;
                }
                break;

            case 9: // 円形単横波
                this.cha[2]--;
                if(this.cha[2] == 10f){
                    soundM.sePlay(7, 0.75f);
                    // act0 from 16 to 31 makes the single ghost beam approach fast, at depth 2.5
                    // per frame.
                    cpCB.CharaBorn(13,chx,chy,chz,Random.Range(0,16)+16f,Random.Range(0,3)*1f);
                }

                if(this.cha[2] <= 0){
                    this.cha[1] = 1f;
                    this.cha[2] = 45f;
                }
                break;

            case 10: // 四方向反射横波
                this.cha[2]--;
                if(this.cha[2] == 10f){
                    soundM.sePlay(7, 0.75f);
                    for(i=0;i<8;i++){
                        // The act0 values 1, 3 … 15 give eight headings at 22.5, 67.5 … 337.5
                        // degrees. act1 2 gives speed 0.5, and the depth speed is the slow 0.5.
                        cpCB.CharaBorn(13,chx,chy,chz,i*2f+1f,2f);
                    }
                }
                
                if(this.cha[2] <= 0){
                    this.cha[1] = 1f;
                    this.cha[2] = 90f;
                }
                break;

            case 11: // 散風
                this.cha[2]--;
                // Starting from 70, the countdown fires at 50, 40, 30, 20 and 10, five slow beams.
                if(60f > this.cha[2] && this.cha[2] >= 10 && (this.cha[2]-10f)%10f == 0){
                    soundM.sePlay(7, 0.75f);
                    cpCB.CharaBorn(13,chx,chy,chz,Random.Range(0,16),Random.Range(0,3)*1f);
                }

                if(this.cha[2] <= 0){
                    this.cha[1] = 1f;
                    this.cha[2] = 60f;
                }
                break;

            case 12: // ラインビーム
                this.cha[2]--;
                // With velocity zeroed and a 120 countdown, shots alternate sides: left at 100, 80
                // … 20 and right at 90, 70 … 10. The ±chz·0.24 offset widens with depth.
                if(110f > this.cha[2] && this.cha[2] >= 10f){
                    if((this.cha[2]-10f)%20f == 10f){
                        soundM.sePlay(7, 0.75f);
                        cpCB.CharaBorn(13,chx-chz*0.24f,chy,chz,Random.Range(0,16),Random.Range(0,3)*1f);
                    }
                    if((this.cha[2]-10f)%20f == 0f){
                        soundM.sePlay(7, 0.75f);
                        cpCB.CharaBorn(13,chx+chz*0.24f,chy,chz,Random.Range(0,16),Random.Range(0,3)*1f);
                    }
                }

                if(this.cha[2] <= 0){
                    this.cha[1] = 1f;
                    this.cha[2] = 90f;
                    // Leaving the line beam chooses a new glide at once, because the move timer
                    // was frozen during it.
                    this.cha[0] = Random.Range(60,181);
                    chvx = (Random.Range(-104,105) - chx)/this.cha[0];
                    chvy = (Random.Range(-184,185) - chy)/this.cha[0];
                    chvz = (Random.Range(50,151) - chz)/this.cha[0];
                }
                break;
        }

        // The move timer runs during every other phase, retargeting every 60 to 180 frames inside
        // x ±104, y ±184 and depth 50 to 150.
        if(this.cha[1] != 0f && this.cha[1] != 12f){ // 出現中とラインビーム中は移動無し
            this.cha[0]--;
            if(this.cha[0] <= 0){
                this.cha[0] = Random.Range(60,181);
                chvx = (Random.Range(-104,105) - chx)/this.cha[0];
                chvy = (Random.Range(-184,185) - chy)/this.cha[0];
                chvz = (Random.Range(50,151) - chz)/this.cha[0];
            }
        }

        // 画像遷移
        if(this.cha[1] >= 12f){
            this.chSR.sprite = cpCB.Chr[34];
        }else if(this.cha[1] >= 9f){

            this.chSR.sprite = cpCB.Chr[33];
        }else{
            this.chSR.sprite = cpCB.Chr[32];
        }
    }

    void MyBeam(){
        // The clamp to 0 in Update makes this test exact; the beam is removed on the first Update
        // after it reaches depth 0.
        if(this.chz <= 0f){
            Destroy(this.gameObject);
            return;
        }
    }

    void GhBeam(){
    }

    void Clash(){
        // cht starts at 0 and rises once per surviving Update, so the frames 42 to 45 each hold
        // for 4 Updates and the effect ends on the 17th.
        switch(this.cht){
            case 0:
                this.chSR.sprite = cpCB.Chr[42];
                break;
            case 4:
                this.chSR.sprite = cpCB.Chr[43];
                break;
            case 8:
                this.chSR.sprite = cpCB.Chr[44];
                break;
            case 12:
                this.chSR.sprite = cpCB.Chr[45];
                break;
            case 16:
                Destroy(this.gameObject);
                return;
        }
    }

    void OnTriggerStay2D(Collider2D col){ // 敵機やる側の処理
        // The table is indexed by chn: kinds 0 to 2 give 2, kinds 3 and 4 give 8, kind 5 gives 6,
        // kind 6 gives 12 and the boss gives 1000. A value of −1 means no credit.
        int[] lt = {2,2,2,8,8,6,12,-1,1000,-1,-1,-1,-1,-1,-1}; // 倒したときに加算されるタイム

        if(Game_FinishJudge.gamef == 1){ // 継続中のみ計算
            // A hit requires a Ghost-tagged object that is not already dying, a MyBeam within 15
            // depth units, and a beam whose cha[0] is still 0. Both objects must carry this
            // component.
            if(this.tag == "Ghost" && col.gameObject.tag == "MyBeam"
                 && Mathf.Abs(chz-col.gameObject.GetComponent<Game_CharaCtrl>().chz) < 15
                 && this.chdie == false
                 && col.gameObject.GetComponent<Game_CharaCtrl>().cha[0] == 0){ // もう片方のビームが不在

                // 敵機のビーム衝突効果音
                if(this.chn != 7 || this.chlife > 1){
                    soundM.sePlay(8, 0.75f);
                }

                // ビームが敵機に当たったときの処理
                if(this.chn == 8){ // ボス機はライフを重くした
                    // Every boss hit adds 1 to the shared life, up to 1000. Reaching 1000 starts
                    // the boss's 480-frame death sequence, and a hit below that only flashes it
                    // for 4 frames.
                    Game_FinishJudge.life = Mathf.Min(1000, Game_FinishJudge.life+1);
                    bgFJ.DrawLife(Game_FinishJudge.life);
                    if(Game_FinishJudge.life >= 1000){ // 課題を達成した場合
                        this.chd = 480;
                        this.chdie = true;

                        soundM.sePlay (17, 0.75f);

                        // 自機のビームSEを設定
                        myGO[col.gameObject.GetComponent<Game_CharaCtrl>().chn-9].GetComponent<Game_MyCtrl>().SSet(8-Mathf.RoundToInt(this.chz/25)+lt[chn],true);
                    }else{
                        this.chd = 4;
                    }
                }else{
                    this.chlife--;

                    if(this.chlife <= 0){
                        // A kill shows the hit sprite for 10 frames before Update removes the
                        // object and requests kind 14.
                        this.chd = 10;
                        this.chdie = true;

                        // SE設定
                        if(chvf == true){
                            soundM.sePlay (13, 0.75f);
                        }

                        // 自機のビームSEを設定
                        if(lt[chn] != -1 && Game_CharaBorn.cht < Game_CharaBorn.bstart){
                            // The credit is given only when the table entry is not −1 and
                            // Game_CharaBorn.cht is below bstart. A kind 3 kill at z 100 gives
                            // 8−4+8 = 12.
                            myGO[col.gameObject.GetComponent<Game_CharaCtrl>().chn-9].GetComponent<Game_MyCtrl>().SSet(8-Mathf.RoundToInt(this.chz/25)+lt[chn],true);
                        }

                        // 救助対象のライフ回復および効果音
                        if(Game_FinishJudge.gamem == 0 && Game_CharaBorn.cht < Game_CharaBorn.bstart && chn == 7){
                            soundM.sePlay (10, 0.75f);
                            // Rescuing offline adds 100 life, capped at 500.
                            Game_FinishJudge.life = Mathf.Min(500, Game_FinishJudge.life+100); // 救助成功で課題に+100
                            bgFJ.DrawLife(Game_FinishJudge.life);
                        }

                    }else{
                        this.chd = 4;
                    }
                }

                // 消滅処理
                col.gameObject.GetComponent<Game_CharaCtrl>().cha[0] = 1;
                Destroy(col.gameObject);
                return;
            }
        }
    }

    // ネットワーク同期処理
    void OnPhotonSerializeView(PhotonStream stream,PhotonMessageInfo info){
        // Ten values are written and read back in the same order and types. A mismatch would unbox
        // the wrong type and throw an InvalidCastException. cha, chd, chn and chvf are not sent,
        // so phase logic runs separately on each side.
        if(stream.isWriting){

            // 送信
            stream.SendNext(chx);
            stream.SendNext(chy);
            stream.SendNext(chz);
            stream.SendNext(chvx);
            stream.SendNext(chvy);
            stream.SendNext(chvz);
            stream.SendNext(chdie);
            stream.SendNext(cht);
            stream.SendNext(chlife);
            stream.SendNext(rnc);

        }else{

            // 受信
            chx = (float)stream.ReceiveNext();
            chy = (float)stream.ReceiveNext();
            chz = (float)stream.ReceiveNext();
            chvx = (float)stream.ReceiveNext();
            chvy = (float)stream.ReceiveNext();
            chvz = (float)stream.ReceiveNext();
            chdie = (bool)stream.ReceiveNext();
            cht = (int)stream.ReceiveNext();
            chlife = (int)stream.ReceiveNext();
            rnc = (int)stream.ReceiveNext();

        }
    }

    // 独自乱数処理
    int RRange(int l, int r){
        // The counter rises before use, so draw n reads rnl[(n−1) mod 50], and draw 51 reuses
        // rnl[0]. With a table value of 0.4, RRange(60,91) gives floor(0.4·31)+60 = 72.
        rnc++;
        return Mathf.FloorToInt(rnl[(rnc-1)%50]*(r - l))+ l;
    }
    float RValue(){
        // This shares the counter with RRange, so any draw shifts every later one from either
        // method.
        rnc++;
        return rnl[(rnc-1)%50];
    }
}
