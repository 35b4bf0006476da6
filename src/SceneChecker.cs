/*
 * Each frame deactivates every disableThem object while either of the first two disableIn objects
 * is active, and reactivates them otherwise.
 */
using UnityEngine;

public class SceneChecker : MonoBehaviour {
	public GameObject[] disableIn;
	public GameObject[] disableThem;

	void Update () {
		if (disableIn[0].activeInHierarchy == true || disableIn[1].activeInHierarchy == true) {
			foreach (GameObject go in disableThem) {
				go.SetActive (false);
			}
		} else
			foreach (GameObject go in disableThem) {
				go.SetActive (true);
			}
	}
}
