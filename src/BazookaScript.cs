/*
 * Fires the bazooka on a left click. Update checks that the game is running and that a shot is
 * allowed. FireBullet then plays the sound and starts the fire animation. It spawns a bullet at
 * the gun's shooter child and sends it toward the clicked world point at BulletVelocity.
 */
using UnityEngine;
using System.Collections;


public class BazookaScript : MonoBehaviour {
	public GameObject Bullet;
	StageManager sm;
	Animator anim;
	public float BulletVelocity ;
	bool AllowShoot;
	Manager m;


	// Use this for initialization
	void Start () {

		
		m = GameObject.Find("m").GetComponent<Manager> ();
		anim = transform.GetChild (0).GetComponent<Animator> ();
		sm = GameObject.Find ("StageManager").GetComponent<StageManager> ();
		anim.SetBool ("fire", false);
		AllowShoot = true;

	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			if (m.IsGameOver == false) {
				// A shot needs bullets left, no shot in progress and no live object named
				// "bullet". FireBullet gives each shot that name, and BulletScript renames it on a
				// hit, so only one flying bullet exists at a time.
				if (sm.BulletCount > 0 && AllowShoot == true && GameObject.Find ("bullet") == null) 
				{
					AllowShoot = false;
					Vector3 pos = transform.position;
					// Clicks no more than 3 world units right of the launcher fire nothing and
					// re-enable shooting at once.
					if(Camera.main.ScreenToWorldPoint(Input.mousePosition).x > pos.x + 3)
					{
						StartCoroutine (FireBullet ());
					}
					else{
						AllowShoot = true;
					}
				}
			}
		
		}
		if (Input.GetMouseButtonUp (0)) {
		}

	}

	IEnumerator FireBullet()
	{
		m.PlaySound (m.Bazooka);
		anim.SetBool ("fire", true);

		for (int i = 0; i < 6; i++) {
			sm.AfterFire (i);
		}


		GameObject b = Instantiate (Bullet, transform.FindChild ("gun").transform.FindChild ("shooter").transform.position, Quaternion.identity) as GameObject;
		Vector3 direction = Camera.main.ScreenToWorldPoint (Input.mousePosition) - b.transform.position;
		direction.Normalize ();
		b.GetComponent<Rigidbody2D> ().velocity = direction * BulletVelocity;
		b.name = "bullet";
		// After 0.1 s the bullet is turned to the gun's angle and its velocity is set again. The
		// null checks cover a bullet that a collision destroyed in that window.
		yield return new WaitForSeconds (0.1f);

		if (b != null) {
			b.transform.Rotate (transform.FindChild ("gun").transform.eulerAngles);
		}
		if (b != null) {
			b.GetComponent<Rigidbody2D> ().velocity = direction * BulletVelocity;
		}
		// AllowShoot comes back 0.3 s later, so shots are at least 0.4 s apart.
		yield return new WaitForSeconds (0.3f);
		anim.SetBool ("fire", false);
		AllowShoot = true;

	}
}
