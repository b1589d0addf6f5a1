/*
 * Moves tr by liikkuminen over kesto seconds in a coroutine: Kaynnista and Anim go forward evenly,
 * KaynnistaMehustus goes forward eased in and out, and Takaisin goes back evenly. Each run starts
 * where tr stands, so repeated calls add up.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Liikuttaja : MonoBehaviour {
	public Transform tr;
	public Vector2 liikkuminen;
	public float kesto;

	public virtual void Kaynnista() {
		Anim();
	}

	public virtual void Anim() {
		StartCoroutine(Liiku(1, false));
	}

	public virtual void KaynnistaMehustus() {
		StartCoroutine(LiikuMehustus());
	}

	public virtual IEnumerator LiikuMehustus() {
		return Liiku(1, true);
	}

	public virtual void Takaisin() {
		StartCoroutine(Liiku(-1, false));
	}

	// Moves tr by liikkuminen times suunta over kesto seconds, evenly or eased in and out.
	IEnumerator Liiku(float suunta, bool mehustus) {
		Vector3 alku = tr.localPosition;
		Vector3 matka = (Vector3)liikkuminen * suunta;

		for (float t = 0; t < kesto; t += Time.smoothDeltaTime) {
			float k = t / kesto;
			tr.localPosition = alku + matka * (mehustus ? k * k * (3 - 2 * k) : k);
			yield return null;
		}

		// Sets the exact end, since t can stop short of kesto.
		tr.localPosition = alku + matka;
	}
}
