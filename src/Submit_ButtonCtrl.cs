/*
 * Handles the score submit screen's OK button. While pbn is -1, a click on the collider tagged
 * Button_OK plays sound 2 and starts the pbc countdown. The countdown blinks the button, starts
 * the fade-out with 45 frames left, then stops BGM and loads the title scene. SoundManager is kept
 * alive across that load.
 */
using UnityEngine;

public class Submit_ButtonCtrl : MonoBehaviour {
    int pbn;
    int pbc;

    Vector2 tp;
    Collider2D col;
    SpriteRenderer buttonSR;
    SoundManager soundM;

    void Start () {
        GameObject.Find("CharParent_SScoreNC").GetComponent<CharParent>().SetText("SCORE SUBMIT",1.0f,1.0f,1.0f);

		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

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
                    if(col.gameObject.tag == "Button_OK"){
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        soundM.sePlay(2,0.75f);
                        pbn = 0;
                    }
                }
            }
        }else{
            pbc--;
            if(pbc>45){
                // From pbc 104 (remainder 9, grey) and 99 (remainder 4, white), the color flips
                // every five frames.
                if((pbc-45)%10 == 9){
                    buttonSR.color = new Color(0.5f,0.5f,0.5f,1.0f);
                }else if((pbc-45)%10 == 4){
                    buttonSR.color = new Color(1.0f,1.0f,1.0f,1.0f);
                }
            }else if(pbc==45){
                FadeChange.isFadeOut = true;
            }else if(pbc<=0){
				soundM.bgmStop();
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
                Application.LoadLevel ("title");
            }
        }
    }
}
