/*
 * Opens a fixed web page when a click lands on this object's own 2D collider, found by converting
 * the pointer position to world space.
 */
using UnityEngine;

public class Title_PrivacyLink : MonoBehaviour {

    Vector2 tp;
    Collider2D col;

    void Update () {
        if(Input.GetMouseButtonDown(0)){
            tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            col = Physics2D.OverlapPoint(tp);
            if(col != null){
                if(col.gameObject == gameObject){
                    Application.OpenURL("https://sites.google.com/view/brinobex/unity/privacy");
                }
            }
        }
    }
}
