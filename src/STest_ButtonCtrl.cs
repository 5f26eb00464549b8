/*
 * Runs the sound test screen. Each click is matched to the 2D collider under the pointer, and that
 * collider's tag decides the action: step or play a BGM number (00 to 07) or an SE number (00 to
 * 18) through the shared SoundManager. Track numbers are shown as two digits on CharParent labels.
 * Pressing OK starts a frame countdown in pbc that blinks the button, fades out and returns to the
 * title scene.
 */
using UnityEngine;

public class STest_ButtonCtrl : MonoBehaviour {

    int bgmtrack;
    int setrack;
    /// <summary>
    /// pbn is -1 while clicks are accepted; OK sets it to 0, which hands Update over to the exit
    /// countdown.
    /// </summary>
    int pbn;
    int pbc;

    Vector2 tp;
    Collider2D col;
    CharParent charPBGM;
    CharParent charPSE;
    SpriteRenderer buttonSR;

    SoundManager soundM;

    void Start () {
        GameObject.Find("CharParent_STestNC").GetComponent<CharParent>().SetText("SOUND TEST",1.0f,1.0f,1.0f);
        GameObject.Find("CharParent_BGMNC").GetComponent<CharParent>().SetText("BGM",0.5f,0.5f,0.75f);
        GameObject.Find("CharParent_SENC").GetComponent<CharParent>().SetText("SE",0.75f,0.5f,0.5f);

        charPBGM = GameObject.Find("CharParent_BGMTrack").GetComponent<CharParent>();
        charPSE = GameObject.Find("CharParent_SETrack").GetComponent<CharParent>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // BGM is stopped on entry, so the starting number 00 matches silence; BGM number 0 means
        // stop.
        soundM.bgmStop();

        bgmtrack = 0;	
        setrack = 0;	
        charPBGM.SetText(bgmtrack.ToString("D2"),1.0f,1.0f,1.0f);
        charPSE.SetText(setrack.ToString("D2"),1.0f,1.0f,1.0f);

        pbn = -1;	
        pbc = 105;

        FadeChange.isFadeIn = true;
    }
	
	void Update () {
		if(pbn==-1){
			if(Input.GetMouseButtonDown(0)){
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				if(col!= null){
                    if(col.gameObject.tag == "Button_OK"){
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        soundM.sePlay(2,0.75f);
                        pbn = 0;
                    }else if(col.gameObject.tag == "Button_BNext"){
                        bgmtrack = (bgmtrack+1)%8;
                        charPBGM.SetText(bgmtrack.ToString("D2"),1.0f,1.0f,1.0f);
                    }else if(col.gameObject.tag == "Button_BPrev"){						
                        // Adding 7 before mod 8 steps back one without going negative: 0 becomes 7
                        // and 3 becomes 2.
                        bgmtrack = (bgmtrack+7)%8;
                        charPBGM.SetText(bgmtrack.ToString("D2"),1.0f,1.0f,1.0f);
                    }else if(col.gameObject.tag == "Button_BPlay"){
                        if(bgmtrack==0){
                            soundM.bgmStop();
                        }else{
                            // BGM numbers 1 to 7 map to clips 0 to 6, so 03 plays clip 2.
                            soundM.bgmPlay(bgmtrack-1,0.5f);
                        }
                    }else if(col.gameObject.tag == "Button_SNext"){
                        setrack = (setrack+1)%19;
                        charPSE.SetText(setrack.ToString("D2"),1.0f,1.0f,1.0f);
                    }else if(col.gameObject.tag == "Button_SPrev"){						
                        // Adding 18 mod 19 steps back with wraparound, so 0 becomes 18.
                        setrack = (setrack+18)%19;
                        charPSE.SetText(setrack.ToString("D2"),1.0f,1.0f,1.0f);
                    }else if(col.gameObject.tag == "Button_SPlay"){
                        soundM.sePlay(setrack,0.75f);
                    }
                }
            }
        }else{
            pbc--;
            if(pbc>45){
                // From pbc 105, the value 104 gives remainder 9 (grey) and 99 gives 4 (white), so
                // the button flips every five frames down to pbc 46.
                if((pbc-45)%10 == 9){
                    buttonSR.color = new Color(0.5f,0.5f,0.5f,1.0f);
                }else if((pbc-45)%10 == 4){
                    buttonSR.color = new Color(1.0f,1.0f,1.0f,1.0f);
                }
            }else if(pbc==45){
                // The fade-out gets 45 frames before the scene changes at 0.
                FadeChange.isFadeOut = true;
            }else if(pbc<=0){
                soundM.bgmStop();
                // Keeps the same SoundManager instance alive into the title scene.
                DontDestroyOnLoad(GameObject.Find("SoundManager"));
                Application.LoadLevel ("title");
            }
        }
    }
}
