/*
 * Pressing the object starts PeliController's AloitaLiikutaankoTarkistus coroutine. Releasing it
 * calls OnMyytavaKultareunaPainettu only when the object is named Kultareuna_Myytava, a name
 * cached in Awake.
 */
using UnityEngine;

[System.Serializable]
public class OnMouseScroll : MonoBehaviour {
    PeliController pc;
    string nimi;
	
	public virtual void Awake() {
        pc = GameObject.Find("PeliController").GetComponent<PeliController>();
        nimi = gameObject.name;
	}
	
	public virtual void OnMouseDown() {
		StartCoroutine(pc.AloitaLiikutaankoTarkistus());
	}

	public virtual void OnMouseUp() {
        if  (nimi == "Kultareuna_Myytava") pc.OnMyytavaKultareunaPainettu();
	}
}
