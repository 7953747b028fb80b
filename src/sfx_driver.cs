/*
 * Plays all the game's clips through one AudioSource that survives scene loads, switching between
 * looping music and one-shot effects. The music flag picks the mode: SFX_player and AudioStop act
 * only while it is false, and Music_player's callers set or clear it.
 */
using UnityEngine;

[System.Serializable]
public class sfx_driver : MonoBehaviour {
	public AudioClip steps;
    public AudioClip switched;
    public AudioClip movebox;
    public AudioClip boxbang;
    public AudioClip boxdrop;
    public AudioClip turn;
	public AudioClip enterportal;
	public AudioClip port;
	public AudioClip portalsteps;
	public AudioClip jumpup;
	public AudioClip jumpdown;
	public AudioClip scare;
    
	public AudioClip music_one;
    public AudioClip music_two;
    public AudioClip music_three;
    public AudioClip music_four;
	      
    public AudioClip cur_music;
    bool isMusic;
	public bool isSound;
	public bool isMute;

	public string cur_sound;
	public bool music;
	
	void Awake () {							// Dont rebuild after scene switch ( Global )
        // The object survives scene loads, so its source and clips carry over into later scenes.
        DontDestroyOnLoad(transform.gameObject);
		music = true;
		audio.volume = 1;
		Music_player(music_one);
	}
    public void SFX_player(AudioClip soundfile){
		if (!music){
			cur_sound = soundfile.name;
			audio.pitch = Random.Range(1.0F,1.3F);
			// An effect is skipped while the source is playing anything, so overlapping effects
			// are dropped; the pitch is randomised between 1.0 and 1.3 on each call.
			if(!audio.isPlaying) audio.PlayOneShot(soundfile);	// play sound (start) if its not playing (finish) - preventing overlaps
		}
	}
	
	public void Music_player(AudioClip soundfile){
		// loop is set only while music is on; this method does not clear it.
		if (music) audio.loop = true;
		audio.pitch = 1;
		audio.clip = soundfile;
        audio.Play();
	}
	
    public void AudioStop(AudioClip soundfile){
		if(!music)audio.Stop();
	}
	/// <summary>
	/// A false sw turns music back on with cur_music; a true sw switches to effects mode and stops
	/// the source.
	/// </summary>
	public void AudioSwitch(bool sw){
		if(!sw){
			music = true;
			Music_player(cur_music);
		}else{
			music = false;
			AudioStop(cur_music);
		}
	}
    public void MusicLoader(int choice){
		music = false;
		AudioStop(cur_music);
        switch(choice){
            case 1 :
                music = true;	
                Music_player(music_one);
				audio.mute = false;
				break;
            case 2 :
                // With int bounds the upper one is excluded, so _choice is 1, 2 or 3. Case 2 only
                // picks cur_music and leaves music false, so the stopped source stays silent until
                // case 3 or AudioSwitch.
                int _choice = Random.Range(1,4);
                switch(_choice){
                    case 1 :
                        cur_music = music_two;
                        break;
                    case 2 :
                        cur_music = music_three;
                        break;
                    case 3 :
                        cur_music = music_four;
                        break;
				}
				break;
			case 3 :
                // Case 3 resumes cur_music only when isSound is false; otherwise the source stays
                // stopped in effects mode.
                if (!isSound){
                    music = true;	
                    Music_player(cur_music);
                }
				break;
			case 4 :
				cur_music = music_four;
                music = true;
                Music_player(cur_music);
            	break;

		}
	}
}
