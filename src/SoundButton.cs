using UnityEngine;

public class SoundButton : MonoBehaviour {
    //sprites for different states
    public Sprite On;
    public Sprite Off;
    Manager m;

    // Use this for initialization
    void Start () {
        //Check if no first state is there , assign the current sate
	 if (On == null) On = gameObject.GetComponent<SpriteRenderer>().sprite;
        // With no Off sprite assigned, both states use the starting sprite, so toggling changes
        // nothing you can see.
        if (Off == null)
        {
            Off = gameObject.GetComponent<SpriteRenderer>().sprite;

        }
        m=GameObject.Find("m").GetComponent<Manager>();
	}
	
	// Update is called once per frame
	void Update () {
	// Acts on mouse release and needs a 3D collider on this object, since the test is a Physics
	// raycast from the main camera.
	if(Input.GetMouseButtonUp(0))
        {
            //shoot ray to the mouse postion on the screen
        Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);//cast the ray
            RaycastHit hit;
            // Each button reacts only to a hit on its own object, so several SoundButtons can
            // share the same click.
            if (Physics.Raycast(ray, out hit) && hit.transform.gameObject == gameObject)//if hit
            {
                //sound button pressed
                if (hit.transform.gameObject.name == "sound")
                {
                    //toggle music
                    m.lMusic = !m.lMusic;
                   
                    // Only the flag changes here; nothing in this method saves it or changes the
                    // audio, so persisting it is left to a later Manager.Save.
                    if (m.lMusic)
                    {
                        gameObject.GetComponent<SpriteRenderer>().sprite = On;
                    }
                    else {
                        gameObject.GetComponent<SpriteRenderer>().sprite = Off;
                    }
                }else
                {
                   //sfx buton pressed
					if(hit.transform.gameObject.name == "sfx")
                    {
                        //toggle sfx
                        m.lSFX = !m.lSFX;
                        // A true lSFX means effects are muted, yet this shows the On sprite for
                        // that state.
                        if(m.lSFX)
                            gameObject.GetComponent<SpriteRenderer>().sprite = On;
                        else
                        gameObject.GetComponent<SpriteRenderer>().sprite = Off;
                    }
               
                }

            }
      }
       
	}
}
