/*
 * Places a black bar at y ±6.2, at the top when ylaPalkki is set, and waits 1.5 seconds. It then
 * runs LiikuMehustus with kesto 1 and liikkuminen.y of 3 toward the centre. Anim is overridden to
 * do nothing.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MustaPalkki : Liikuttaja {
	public bool ylaPalkki;
	
	public override void Anim() {}

	public virtual IEnumerator AloitaLiike() {
		int kerroin = (!ylaPalkki) ? -1 : 1;

		tr.localPosition = new Vector3(0, 6.2f * kerroin, tr.localPosition.z);
		
		liikkuminen.y = -3 * kerroin;
		kesto = 1;
		
		yield return new WaitForSeconds(1.5f);
		
		yield return StartCoroutine(LiikuMehustus());
	}
}
