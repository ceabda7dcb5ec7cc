/*
 * A click more than 3 world units to the right of this object fires one shot toward the pointer,
 * while the game is not over and StageManager reports bullets. The shot plays the handgun sound,
 * sets the animator "fire" flag and spawns Bullet at the shooter child. After 0.1 s it re-applies
 * velocity and turns the bullet to the HandGun child's angle if the bullet still exists.
 * AllowShoot blocks new shots until half a second after the shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandGun_CharacterController : MonoBehaviour {
	public GameObject Bullet;
	StageManager sm;
	Animator anim;
	public float BulletVelocity;
	bool AllowShoot;
	Manager m;
	void Start () {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		anim = transform.GetChild (0).GetComponent<Animator> ();
		sm = GameObject.Find ("StageManager").GetComponent<StageManager> (); 
		AllowShoot = false;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)&& !m.IsGameOver && sm.BulletCount > 0 && !AllowShoot) {
			Vector3 gunPosition = transform.position;
			Vector3 input = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			if (input.x > gunPosition.x + 3) {
				AllowShoot = true;
				StartCoroutine (FireBullet ());
			
			}
		}

		 
	
	
	
	}



	IEnumerator FireBullet(){

		// One shot per click; the loop form still stops if no bullets remain.
		int c = 1;
		while (c>0&&AllowShoot && sm.BulletCount>0) {
			m.PlaySound (m.handgun);
			anim.SetBool ("fire", true);
			GameObject newBullet = Instantiate (Bullet, transform.FindChild("shooter").transform.position, Quaternion.identity) as GameObject;

			Vector3 direction = Camera.main.ScreenToWorldPoint (Input.mousePosition) - newBullet.transform.position;
			direction.Normalize();
			newBullet.GetComponent<Rigidbody2D>().velocity = direction * BulletVelocity;
			yield return new WaitForSeconds (.1f);
			if(newBullet!=null){
				newBullet.GetComponent<Rigidbody2D>().velocity = direction * BulletVelocity;}

			if (newBullet != null) {
				newBullet.transform.Rotate(transform.FindChild("HandGun").transform.eulerAngles);
			}
			yield return new WaitForSeconds (.1f);

			anim.SetBool ("fire", false);
		
			c--;
		}
		// With 5 bullets left, AfterFire receives 1.
		sm.AfterFire (6 - sm.BulletCount);
		yield return new WaitForSeconds (.5f);
		AllowShoot = false;
	}
}
