/*
 * Shows one glyph by setting this object's SpriteRenderer to the sprite named font_ plus the given
 * index.
 */
using System;
using UnityEngine;

public class CharChip:MonoBehaviour
{
    public void SetChar(int idx)
    {
	string fname = "font_"+idx;
	SpriteRenderer sri = GetComponent<SpriteRenderer>();
	Sprite[] aspr = Resources.LoadAll<Sprite>("Images/");
	Sprite spr = Array.Find<Sprite>(aspr, (sprite) => sprite.name.Equals(fname) );
	sri.sprite = spr;
    }
}
