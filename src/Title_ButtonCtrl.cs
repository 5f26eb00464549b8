using UnityEngine;
using System;
using UnityEngine.UI;

public class Title_ButtonCtrl : MonoBehaviour {
    int pbn;
    int pbc;
	
    Vector2 tp;
    Collider2D col;
    SpriteRenderer buttonSR;
    SoundManager soundM;

    void Start () {
        int currentYear = DateTime.Now.Year;
        GameObject.Find("Copyright").GetComponent<Text>().text = "(C) BRINOBEX 2019-" + currentYear;

        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        // Music still playing from a SoundManager kept alive by an earlier scene continues instead
        // of restarting.
        if(!soundM.bgmCheck()){
            soundM.bgmPlay(0,0.5f);	
        }

        // pbn -1 means no button is chosen yet; pbc counts frames once one is.
        pbn = -1;	
        pbc = 105;

        FadeChange.isFadeIn = true;
	}
	
	void Update () {
        if(pbn==-1){
            if(Input.GetMouseButtonDown(0)){
               tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
               col = Physics2D.OverlapPoint(tp);
               if(col!=null){
                    if(col.gameObject.tag == "Button_GameI"){
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        soundM.sePlay(1,0.75f);
                        pbn = 0;
                    }else if(col.gameObject.tag == "Button_GameII"){
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        soundM.sePlay(1,0.75f);
                        pbn = 1;
                    }else if(col.gameObject.tag == "Button_Ranking"){
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        soundM.sePlay(1,0.75f);
                        pbn = 2;
                    }else if(col.gameObject.tag == "Button_Manual"){
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        soundM.sePlay(1,0.75f);
                        pbn = 3;
                    }else if(col.gameObject.tag == "Button_STest"){
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        soundM.sePlay(1,0.75f);
                        pbn = 4;
                    }
                }
            }
        }else{
            pbc--;
            if(pbc>45){
                // Remainder 9 greys the button and 4 restores it, so it flips every five frames
                // from pbc 104 down to 46.
                if((pbc-45)%10 == 9){
                    buttonSR.color = new Color(0.5f,0.5f,0.5f,1.0f);
                }else if((pbc-45)%10 == 4){
                    buttonSR.color = new Color(1.0f,1.0f,1.0f,1.0f);
                }
            }else if(pbc==45){
                FadeChange.isFadeOut = true;
            }else if(pbc<=0){		
                // Marked before the switch, so every branch keeps SoundManager and any BGM left
                // running carries into the ranking, manual and psel scenes.
                DontDestroyOnLoad (GameObject.Find ("SoundManager"));
                switch(pbn){
                case 0:
                    soundM.bgmStop();
                    Game_FinishJudge.gamem = 0;
                    Application.LoadLevel("game");
                    break;
                case 1:
                    Game_FinishJudge.gamem = 1;
                    Application.LoadLevel("psel");
                    break;
                case 2:
                    Application.LoadLevel("ranking");
                    break;
                case 3:
                    Application.LoadLevel("manual");
                    break;
                case 4:
                    soundM.bgmStop();
                    Application.LoadLevel("stest");
                    break;
                }
            }
        }
	}
}
