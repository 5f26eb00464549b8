/*
 * Plays background music on one AudioSource and effects on another, choosing clips by array index.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public AudioSource bgmSource;
    public AudioSource seSource;
    public AudioClip[] bgmtrack = new AudioClip[7];
    public AudioClip[] setrack = new AudioClip[19];
    public bool[] bgmloopf = new bool[] {true,true,true,false,false,true,true};

	void Start () {
        
	}

    public void bgmPlay(int track, float vol){
        bgmSource.clip = bgmtrack[track];
        bgmSource.volume = vol;
        // The same track indexes bgmtrack and bgmloopf, so each BGM clip needs a loop flag at the
        // matching position.
        bgmSource.loop = bgmloopf[track];
        bgmSource.Play ();
    }

    public void bgmVolC(float vol){
        bgmSource.volume = vol;
    }

    public void bgmStop(){
        bgmSource.Stop ();
    }

    public bool bgmCheck(){
        return bgmSource.isPlaying;
    }

    public void sePlay(int track, float vol){
        // PlayOneShot lets effects overlap without replacing the source's clip.
        seSource.PlayOneShot(setrack[track],vol);
    }
}
