/*
 * Shows Game_FinishJudge.rankscore as five digits (42 becomes 00042), and NSend saves that score
 * to QuickRanking under the name typed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class Submit_NameSend : MonoBehaviour {
    bool submitf;
    string name;
    InputField nameIF;
    Text yscoreT;

    QuickRanking rankQR;


    void Start () {
        nameIF = GameObject.Find ("NameSpace").GetComponent<InputField>();
        yscoreT = GameObject.Find ("YourScore").GetComponent<Text>();
        rankQR = GameObject.Find("QuickRanking").GetComponent<QuickRanking>();

        rankQR.FetchRanking(null);

        yscoreT.text = "あなたのスコア : " + Game_FinishJudge.rankscore.ToString("D5");
        submitf = false;
    }

    public void NSend(){
        // Only the first NSend call saves; submitf turns every later call into a no-op.
        if (!submitf) {
            submitf = true;
            name= nameIF.text;
            rankQR.SaveRanking (name, Game_FinishJudge.rankscore, null);
        }
    }
}
