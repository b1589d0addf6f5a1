/*
 * Drives one bird. AlustaJaLaheta stores the target point and sprites and starts Logiikka, which
 * places the bird 10 units left of the target and flies it in along a sine wave. A fly-past bird
 * is removed as soon as it arrives. Any other bird is lerped onto the target by Laskeudu, which
 * sets tila to laskeutunut, enables the click collider, runs the idle animation and schedules
 * departure after 120 seconds. Either a click or that timer runs LennaPois, which flies the bird
 * 10 units right and hands it to LintuControl for removal.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Lintu : MonoBehaviour {
	public LintuTilat tila = LintuTilat.eiKaytossa;
	
	public Transform tr;
	public Sprite[] spritet;
	public SpriteRenderer sr;
	public SpriteAnimaatio srAnim;
	public BoxCollider2D bc;
	
	public Vector2 nopeus;
	public float amplitudi;

	PeliController pc;
	float sinMuutos;

	Vector3 kohdePiste;

	bool vcLintu;
	bool ohiLentava;

	public virtual void Awake() {
		pc = GameObject.Find("PeliController").GetComponent<PeliController>();

		bc.enabled = false;
	}

	public virtual void AlustaJaLaheta(Vector3 _kohdePiste, LintuAlias alias) {
		kohdePiste = _kohdePiste;

		for (int i = 0; i < 3; i++) spritet[i] = alias.spritet[i];
		srAnim.spritet[0] = alias.spritet[0];
		srAnim.spritet[1] = alias.spritet[1];

		// An alias with tn below 0.1 sets vcLintu, which is passed on to
		// PeliController.OnLintuPainettu when the bird is clicked.
		if (alias.tn < 0.1f) vcLintu = true;
		
		if (_kohdePiste.x == 5.58f) ohiLentava = true; // Dirty hack, but /shrug
		
		StartCoroutine(Logiikka());
	}

	IEnumerator Logiikka() {
		tr.position = new Vector3(kohdePiste.x - 10f, kohdePiste.y + 0.3f, kohdePiste.z);
		
		// The bird stops 0.4 short of the target x, and fly-past birds use triple horizontal
		// speed.
		yield return StartCoroutine(LennaKohtaan(kohdePiste.x - 0.4f, !ohiLentava ? 1: 3));
		
		if (ohiLentava) PoistaLintu();
		else StartCoroutine(Laskeudu());
	}

	IEnumerator LennaKohtaan(float paatyKohta, float perusXNopeus) {
		while (tr.position.x < paatyKohta) {
			sinMuutos += nopeus.y;
			
			// Within 0.6 units of the end point the horizontal speed drops to 65%, while the sine
			// term keeps bobbing the bird vertically every frame.
			float hidastusKerroin = (paatyKohta - tr.position.x >= 0.6f) ? 1 : 0.65f;
			float xNopeus = nopeus.x * hidastusKerroin * perusXNopeus;
			
			Vector3 muutos = new Vector3(xNopeus, amplitudi * Mathf.Sin(sinMuutos), 0);
			tr.Translate(muutos * Time.smoothDeltaTime);
			
			yield return null;
		}
	}

	IEnumerator Laskeudu() {
		Vector3 alkuPiste = tr.position;
		float t = 0;
		// t advances by frame time, so the descent takes about one second.
		while (t < 1) {
			tr.position = Vector3.Lerp(alkuPiste, kohdePiste, t);
			t += Time.smoothDeltaTime;

			yield return null;
		}
		
		srAnim.Pysayta();
		sr.sprite = spritet[2];
		
		tila = LintuTilat.laskeutunut;
		
		bc.enabled = true;
		
		StartCoroutine(LaskeutunutAnim());
		
		Invoke("LintuOdotteluLopussa", 120);
	}

	IEnumerator LaskeutunutAnim() {
		yield return new WaitForSeconds(0.11f);
		
		sr.sprite = spritet[2];

		while (tila == LintuTilat.laskeutunut) {
			yield return new WaitForSeconds(Random.Range(0.6f, 5.5f));
			
			if (tila != LintuTilat.laskeutunut) break;
			
			if (Random.Range(0, 3) < 2) {
				sr.sprite = spritet[0];
				yield return new WaitForSeconds(0.4f);
				sr.sprite = spritet[2];
			} else {
				tr.localScale = new Vector2(tr.localScale.x * -1, tr.localScale.y);
			}
		}
	}

	public virtual Vector3 HaeKohdePiste() {
		return kohdePiste;
	}

	public virtual void OnLintuPainettu() {
		// Clicks are ignored once the bird has started leaving.
		if (tila == LintuTilat.lentaaPois) return;

		pc.OnLintuPainettu(tr.position, vcLintu);
		
		StartCoroutine(LennaPois(3));
	}

	void LintuOdotteluLopussa() { 
		StartCoroutine(LennaPois(1));
	}

	IEnumerator LennaPois(float xNopeus) {
		if (tila == LintuTilat.lentaaPois) yield break; //Silleen, kun laskeuduAnim suorittuu ja clikkaa lintua
		
		bc.enabled = false;
		
		tila = LintuTilat.lentaaPois;

		srAnim.Kaynnista();
		
		tr.localScale = new Vector2(Mathf.Abs(tr.localScale.x), tr.localScale.y);

		yield return StartCoroutine(LennaKohtaan(tr.position.x + 10f, xNopeus));

		PoistaLintu();
	}

	public virtual void PoistaLintu() {
		GameObject.Find("LintuControl").GetComponent<LintuControl>().PoistaLintu(this);
	}
}
