/*
 * A click more than 3 world units to the right of this object starts a burst of up to three shots,
 * while the game is not over and bullets remain. Here AllwoShoot true means ready, and it is set
 * again as soon as the burst ends, with no cool-down. Before each shot it calls AfterFire and
 * shows the fire sprite. The bullet spawns at gun/shooter, aims at the pointer and turns to the
 * HandGun child's angle. Releasing the button hides the sprite at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MachineGun_CharacterController : MonoBehaviour {
    public GameObject Bullet;
    StageManager sm;
    public float BulletVelocity;
    public bool AllwoShoot;
    Manager m;
    public SpriteRenderer fire;
    // Use this for initialization
    void Start()
    {
        m = GameObject.Find("m").GetComponent<Manager>();
        sm = GameObject.Find("StageManager").GetComponent<StageManager>();
        fire.enabled = false;
        AllwoShoot = true;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !m.IsGameOver && sm.BulletCount > 0 && AllwoShoot)
        {
           
            Vector3 gunPosition = transform.position;
            Vector3 input = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (input.x > gunPosition.x + 3)
            {
                AllwoShoot=false;
                StartCoroutine(FireBullet());

            }
        }
        if (Input.GetMouseButtonUp(0))
        {
                fire.enabled = false;
        } 
    }



    IEnumerator FireBullet()
    {
		// Three shots per burst; the loop stops early if the bullet count reaches 0.
		int c = 3;
		while (c>0&&sm.BulletCount >0) {
            m.PlaySound(m.delta);
            // Called at the start of every shot, so one burst can call it up to three times; with
            // 5 bullets left it receives 1.
            sm.AfterFire(6 - sm.BulletCount);
            fire.enabled = true;
           
				GameObject newBullet = Instantiate (Bullet, transform.FindChild("gun").transform.FindChild("shooter").transform.position, Quaternion.identity) as GameObject;

			Vector3 direction = Camera.main.ScreenToWorldPoint (Input.mousePosition) - newBullet.transform.position;
			direction.Normalize();
			newBullet.GetComponent<Rigidbody2D>().velocity = direction * BulletVelocity;
                newBullet.transform.Rotate(transform.FindChild("HandGun").transform.eulerAngles);
			yield return new WaitForSeconds (.1f);
			if(newBullet!=null){
				newBullet.GetComponent<Rigidbody2D>().velocity = direction * BulletVelocity;}

            yield return new WaitForSeconds(.1f);
            // Hides the sprite between shots, so it blinks once per shot.
            fire.enabled = false;
			c--;
            
		}
        AllwoShoot = true;
        

    }

}
