/*
 * Draws a string as a row of CharChip children, one per character, reusing existing children by
 * position and creating new ones from a prefab when the string is longer. Each character's
 * position in the lookup table becomes its sprite index, and every chip gets the same tint.
 */
using System;
using UnityEngine;

public class CharParent:MonoBehaviour
{
    static string _decode = " !\"#$%&\'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝﾞﾟ";

    public void SetText(string text,float tr,float tg,float tb)
    {
	int num=0;
	foreach(char ch in text)
	{
	    GameObject go=null;
	    if(num<transform.childCount){
		go=transform.GetChild(num).gameObject;
	    }
	    else{ /* New Character */
		GameObject orgGo = Resources.Load("Prefabs/CharChip") as GameObject;
		// Chips sit 0.08 local units apart, so the fourth character (num 3) lands at x 0.24.
		Vector3 pos=new Vector3(num*0.01f*8.0f,0,0);
		go = Instantiate(orgGo);
		go.transform.parent=transform;
		go.transform.localPosition=pos;
		go.transform.localScale=new Vector3(0.01f,0.01f,0.01f);
	    }
	    /* Turn On */
	    int idx = _decode.IndexOf(ch);
	    CharChip cgo = go.GetComponent<CharChip>();
	    cgo.SetChar(idx);
	    go.GetComponent<SpriteRenderer>().color = new Color(tr,tg,tb,1f);
	    num++;
	}
    }
    /* Destroy Carrent Letter All 現在のテロップを削除する */
    public void ClrText()
    {  
	foreach(Transform child in gameObject.transform)
	    Destroy(child.gameObject);
    }
}
