using System.Collections;
using UnityEngine;

public enum tut { alku, odotaLintu }

[System.Serializable]
public class PeliController : MonoBehaviour {
	public tut tutorial = tut.alku;

	public int kolikot;
	public int vc;
	public int lintuPalkkio = 10;

	public int prestigeKerrat;
	public Sprite[] prestigeMerkit;

	public GameObject kultareunaPaneeli;

	bool liikutaan;

	public virtual void OnLintuPainettu(Vector2 lintuPiste, bool vcLintu) {
		// A rare bird pays one VC, any other the coin reward.
		if (vcLintu) vc++;
		else kolikot += lintuPalkkio;

		Debug.Log("Lintu painettu kohdassa " + lintuPiste + ": " + (vcLintu ? "1 VC" : lintuPalkkio + " kolikkoa"));
	}

	public virtual IEnumerator AloitaLiikutaankoTarkistus() {
		// A press that moves more than a few pixels before release scrolls the list.
		Vector3 alku = Input.mousePosition;
		liikutaan = false;

		while (Input.GetMouseButton(0)) {
			if ((Input.mousePosition - alku).magnitude > 10) liikutaan = true;
			yield return null;
		}
	}

	public virtual void OnMyytavaKultareunaPainettu() {
		if (!liikutaan) kultareunaPaneeli.SetActive(true);
	}

	public virtual int HaePrestigeKerrat() {
		return prestigeKerrat;
	}

	public virtual Sprite HaePrestigeMerkki(int nro) {
		// Past the array the last badge is used.
		return prestigeMerkit[Mathf.Min(nro, prestigeMerkit.Length - 1)];
	}
}
