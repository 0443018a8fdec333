/*
 * When a collider named end3 enters this trigger, swaps brigepart for brige and sends
 * LevelComplete to the object named GameManager right away.
 */
using UnityEngine;
using System.Collections;

public class level3end : MonoBehaviour {
	public GameObject brige;
	public GameObject brigepart;
	void Start () {
	
	}
	

	void Update () {
	
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.name == "end3") {
			brige.SetActive(true);
			brigepart.SetActive(false);
			GameObject.Find ("GameManager").SendMessage ("LevelComplete");
		}
	}

	IEnumerator wait () {
		yield return new WaitForSeconds (2);
		GameObject.Find ("GameManager").SendMessage ("LevelComplete");
	}
}
