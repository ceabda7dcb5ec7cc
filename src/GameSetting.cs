/*
 * Binds the settings toggles and the volume slider to Manager. The stored flags are the inverse of
 * the toggles: a toggle that is on means lSFX or lMusic is false. Update polls the toggles every
 * frame and saves only when a flag actually changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSetting : MonoBehaviour {
    public Toggle sfx;
    public Toggle music;
	private Manager m;
	public Slider s;
	// Use this for initialization
	void Start () {
        m = GameObject.Find("m").GetComponent<Manager>();
        sfx.isOn = !m.lSFX;
        music.isOn = !m.lMusic;
		// The slider starts from the "vol" value in PlayerPrefs.
		s.value = PlayerPrefs.GetFloat ("vol");
    }


	public void ChangeVol(){
		PlayerPrefs.SetFloat ("vol", s.value);
		m.audBG.volume = PlayerPrefs.GetFloat ("vol");
	}
	
	// Update is called once per frame
	void Update () {
        if (sfx.isOn) {
            if (m.lSFX == true) {
                m.lSFX = false;
                m.Save();
            }
        }
        else
        {

            if (m.lSFX == false)
            {

                m.lSFX = true;
                m.Save();
            }
        }

		// Music off sets volume 0 and stops playback; music on sets volume 1, not the saved "vol",
		// and plays.
		if (!music.isOn) {
			if (m.lMusic == false) {
				m.lMusic = true;
				m.audBG.volume = 0;
				m.audBG.Stop ();
				m.Save ();
			}
		
		} else {
			if (m.lMusic == true) {
				m.lMusic = false;

				m.audBG.volume = 1;
				m.audBG.Play ();
				m.Save ();
			}
		
		
		}

        
	}
}
