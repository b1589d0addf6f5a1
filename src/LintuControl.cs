/*
 * Spawns birds at random intervals once the tutorial has reached odotaLintu, and rechecks every 10
 * seconds until then. Each spawn picks an unoccupied stop point and a weighted random alias, adds
 * the bird to linnut and schedules the next spawn. Birds call PoistaLintu to leave the list and be
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LintuControl : MonoBehaviour {
	public PeliController pc;

	public GameObject lintuObj;
	public Vector3[] pysahdysPisteet;
	public LintuAlias[] lintuAliakset;

	List<Lintu> linnut = new List<Lintu>();

	public virtual void Start() {
		Aloita();
	}

	public virtual void Aloita() {
		if (pc.tutorial < tut.odotaLintu) Invoke("Aloita", 10);
		else Invoke("LahetaLintu", ArvoOdotusaika());
	}

	public virtual void LahetaLintu() {
		// A spawn is skipped while there are at least as many birds as stop points, so
		// HaeVapaaPiste is only reached while fewer birds exist than points.
		if (linnut.Count >= pysahdysPisteet.Length) {
			Debug.Log("Liikaa lintuja, ei laheteta nykyista!");
			Aloita();
			return;
		}

		GameObject lintuGO = Instantiate(lintuObj, new Vector3(0, 100, 0), Quaternion.identity);
		lintuGO.name = "Lintu" + linnut.Count;
		
		Lintu lintu = lintuGO.GetComponent<Lintu>();
		linnut.Add(lintu);
		
		lintu.AlustaJaLaheta(HaeVapaaPiste(), ArvoLintuAlias());

		Aloita();
	}

	public virtual void PoistaLintu(Lintu _lintu) {
		linnut.Remove(_lintu);
		Destroy(_lintu.gameObject);
	}

	public virtual LintuAlias ArvoLintuAlias() {
		if (lintuAliakset.Length <= 0) return null;

		int valittu = Random.Range(0, lintuAliakset.Length);

		// Rejection sampling keeps a drawn alias with probability tn, so an alias with tn 0.5
		// survives half of its draws.
		while (Random.Range(0f, 1f) > lintuAliakset[valittu].tn)
			valittu = Random.Range(0, lintuAliakset.Length);

		return lintuAliakset[valittu];
	}

	public virtual Vector3 HaeVapaaPiste() {
		Vector3 valittuPiste = pysahdysPisteet[Random.Range(0, pysahdysPisteet.Length)];						
		
		while (OnkoLinnuillaSamaaPistetta(valittuPiste)) 
			valittuPiste = pysahdysPisteet[Random.Range(0, pysahdysPisteet.Length)];
		
		return valittuPiste;
	} 

	public virtual bool OnkoLinnuillaSamaaPistetta(Vector3 _piste) {
		for (int i = 0; i < linnut.Count; i++) {
			if (linnut[i].HaeKohdePiste() == _piste) 
				return true;
		}

		return false;
	}

	public virtual float ArvoOdotusaika() {
		return Random.Range(5, 980);
	}
}
