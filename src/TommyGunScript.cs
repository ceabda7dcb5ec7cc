using System.Collections;
using UnityEngine;

/// <summary>
/// Fires three-round bursts while the left mouse button stays held, but only when the click lands
/// more than 3 world units to the right of the gun.
/// </summary>
public class TommyGunScript : MonoBehaviour
{
    public GameObject Bullet;
    private StageManager sm;
    public float BulletVelocity;
    private bool AllowShoot;
    private bool firing;
    Manager m;
    public SpriteRenderer fire;

    // Use this for initialization
    void Start()
    {
        m = GameObject.Find("m").GetComponent<Manager>();

        sm = GameObject.Find("StageManager").GetComponent<StageManager>();
        fire.enabled = false;
        AllowShoot = false;
    }

    // Update is called once per frame
    void Update()
    {
        //Check Mouse position and if mouse clicked
        if (Input.GetMouseButtonDown(0) && !m.IsGameOver && sm.BulletCount > 0 && !AllowShoot)
        {
            Vector3 gunPosition = this.transform.position;
            if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > gunPosition.x + 3f)
            {
                // Set before the coroutine starts so further clicks cannot launch a second burst
                // loop while this one runs; a press while a released loop still runs resumes it.
                AllowShoot = true;
                if (!firing) StartCoroutine(FireBullet());
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Releasing the button ends the burst loop at its next check and hides the muzzle
            // flash.
            AllowShoot = false;
            fire.enabled = false;
        }
    }

    IEnumerator FireBullet()
    {
        // Each pass fires up to three bullets, then reports to the stage; the loop stops when the
        // button is released or bullets run out.
        firing = true;
        while (AllowShoot && sm.BulletCount > 0)
        {
            int n = 3;
            while (n > 0 && sm.BulletCount > 0)
            {
                m.PlaySound(m.handgun);

                fire.enabled = true;

                GameObject _bullet = Instantiate(Bullet, this.transform.FindChild("gun").transform.FindChild("shooter").transform.position, Quaternion.identity) as GameObject;

                // Aimed at the cursor position at the moment of each shot, so a burst follows the
                // mouse.
                Vector3 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - _bullet.transform.position;
                direction.Normalize();

                _bullet.GetComponent<Rigidbody2D>().velocity = direction * BulletVelocity;

                _bullet.transform.Rotate(this.transform.FindChild("gun").transform.eulerAngles);

                yield return new WaitForSeconds(0.1f); // delay

                fire.enabled = false;

                //Add Velocity to bullet in the direction of the mouse
                if (_bullet != null)
                {
                    // Velocity is applied again after the first delay; the null check covers a
                    // bullet destroyed on a hit during that delay.
                    _bullet.GetComponent<Rigidbody2D>().velocity = direction * BulletVelocity;
                }
                yield return new WaitForSeconds(0.1f); // delay
                n--;
            }
            // The argument is the number of bullets used out of 6; with 2 left it passes 4.
            sm.AfterFire(6 - sm.BulletCount);
        }
        firing = false;
    }
}
