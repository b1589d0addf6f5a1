/*
 * Shows a prestige badge on either a SpriteRenderer or a UI Image. Start reads the current
 * prestige count, or that count plus one, from PeliController, depending on asetettavanTyyppi.
 */
using UnityEngine;

[System.Serializable]
public class UDMerkki : MonoBehaviour {
	public AsetettavanTyypit asetettavanTyyppi = AsetettavanTyypit.eiMikaan;

	public SpriteRenderer mainSr;
	public UnityEngine.UI.Image mainImage;

	public TextMesh nroTeksti;
	
	public bool kaytetaanImagea;

	private PeliController pc;
	
	public virtual void Awake() {
	    pc = GameObject.Find("PeliController").GetComponent<PeliController>();
	}

	public virtual void Start() {
		if (asetettavanTyyppi == AsetettavanTyypit.asetaOmaPrestige) AsetaPrestige(pc.HaePrestigeKerrat());
		else if (asetettavanTyyppi == AsetettavanTyypit.asetaSeuraavaPrestige) AsetaPrestige(pc.HaePrestigeKerrat() + 1);
	}

	public virtual void AsetaPrestige(int nro) {
		if (!kaytetaanImagea) { 
			mainSr.sprite = pc.HaePrestigeMerkki(nro);
		
			// Counts up to 9 show no number, and counts above 99 also shrink the number text.
			nroTeksti.text = (nro <= 9) ? string.Empty : nro.ToString();
			if (nro > 99) nroTeksti.gameObject.GetComponent<Transform>().localScale = new Vector2(0.005502841f, 0.005502841f);
		} else {
			mainImage.sprite = pc.HaePrestigeMerkki(nro);
		}
	}
}
