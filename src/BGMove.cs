/*
 * Slides a background object along its local x axis each frame until the shared Manager reports
 * game over, while a coroutine snaps it back to respawnPostion every respawntime seconds.
 */
using UnityEngine;
using System.Collections;

public class BGMove : MonoBehaviour {
	public float Speed;

	public float respawntime;
	public Vector3 respawnPostion;
	Manager m;
	// Use this for initialization
	void Start () {
		m = GameObject.Find ("m").GetComponent<Manager> ();
		StartCoroutine (Respawn ());
	}
	
	// Update is called once per frame
	void Update () {
		if (m.IsGameOver == false) {
			transform.Translate (Vector2.right * Time.deltaTime * Speed);
		}
	}
	IEnumerator Respawn(){
		// Game over is checked only between waits, so one more reset can happen after the game
		// ends.
		while (m.IsGameOver == false) {
			
			yield return new WaitForSeconds (respawntime);
			transform.position = respawnPostion;
		}
	}
}
