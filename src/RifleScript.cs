/*
 * On a left click while the game is running, bullets remain and no object named "bullet" exists,
 * this script plays a sound and starts a coroutine that fires one bullet toward the cursor.
 * AllowShoot blocks further shots until the coroutine finishes and reports to the stage manager.
 * Releasing the button hides the muzzle flash.
 */
using UnityEngine;
using System.Collections;

public class RifleScript : MonoBehaviour {
	public GameObject Bullet;
	StageManager sm;
	public float BulletVelocity;
	bool AllowShoot;

	// Use this for initialization
	Manager m;
	public SpriteRenderer fire;
	void Start () {
		m = GameObject.Find ("m").GetComponent<Manager>();
		sm = GameObject.Find ("StageManager").GetComponent<StageManager>();
		fire.enabled = false;
		AllowShoot = false;
	}

	// Update is called once per frame
	void Update () {
		// The spawned bullet is renamed "bullet" in FireBullet, so this Find blocks a new shot
		// while it exists.
		if (Input.GetMouseButtonDown (0) && !m.IsGameOver && sm.BulletCount > 0 && !AllowShoot && GameObject.Find("bullet")==null) {
						Vector3 pos = this.transform.position;
						// The cursor must be more than 3 world units right of the rifle.
						if (Camera.main.ScreenToWorldPoint (Input.mousePosition).x > pos.x + 3f) {
								AllowShoot = true;
								m.PlaySound (m.handgun);
								StartCoroutine (FireBullet ());
						}

				}
		if(Input.GetMouseButtonUp(0)){
			fire.enabled=false;
		}
		}
	IEnumerator FireBullet(){
		// i starts at 1, so the loop fires once.
		int i = 1;
		while (i>0 && AllowShoot && sm.BulletCount>0) {
			fire.enabled=true;
			GameObject newBullet = Instantiate (Bullet, this.transform.FindChild("gun").transform.FindChild("shooter").transform.position, Quaternion.identity) as GameObject;
			Vector3 direction = Camera.main.ScreenToWorldPoint (Input.mousePosition) - newBullet.transform.position;
			direction.Normalize();

			newBullet.GetComponent<Rigidbody2D> ().velocity = direction * BulletVelocity;
			newBullet.name= "bullet";
			newBullet.transform.Rotate(this.transform.FindChild("gun").transform.eulerAngles);
			yield return new WaitForSeconds(0.1f);
			fire.enabled=false;
			newBullet.GetComponent<Rigidbody2D> ().velocity = direction * BulletVelocity;
			yield return new WaitForSeconds(0.1f);
			i--;
		}
		// Passes six minus the bullets left; for example, 4 remaining gives 2.
		sm.AfterFire (6-sm.BulletCount);
		AllowShoot = false;
	}
}
