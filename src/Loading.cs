/*
 * Grows the bar by 0.005 every 0.01 s, 200 steps or at least about two seconds, then loads
 * LevelToLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	public Image LoadBar;
	public string LevelToLoad;
	void Start () {
		LoadBar.fillAmount = 0;
		StartCoroutine (Loadit());
	}
	
	IEnumerator Loadit(){

		while (LoadBar.fillAmount<1) {
		
			LoadBar.fillAmount += .005f;
			yield return new WaitForSeconds (0.01f);
		}

		Application.LoadLevel (LevelToLoad);
	}
}
