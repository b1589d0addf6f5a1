/*
 * AloitaLiike moves mainTr every frame along x at 0.4 units per second of game time, wrapping from
 * 7.456 back to 0, until paalla is cleared.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MarsPoly : MonoBehaviour {
	public Transform mainTr;
	public bool paalla;

	float nopeus = 0.4f;

	public virtual void AloitaLiike() {
		paalla = true;

		StartCoroutine(Logiikka());
	}

	IEnumerator Logiikka() {
		while (paalla) {
			float uusiX = Mathf.Repeat(Time.time * nopeus, 7.456f);
			mainTr.position = new Vector3(uusiX, 2.1f, 3.84f);
			yield return null;
		}
	}
}
