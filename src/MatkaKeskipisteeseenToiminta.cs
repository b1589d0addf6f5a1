/*
 * The Toiminta coroutine scripts a two-leg scene. It starts the background and karry movement,
 * plays the first fade, starts the animals' animations one by one with small delays and shows a
 * speech line. After karryL's duration it reverses the fade, resets the karry position and shifts
 * the camera 20 units left, then plays a second downward movement with a second fade and speech
 * line. Music starts two seconds after Start.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MatkaKeskipisteeseenToiminta : MonoBehaviour {
	public Transform karryTr;
	public Liikuttaja karryL;
	
	public Liikuttaja taustaL;
	
	public Ihminen malli;
	
	public GameObject elukatMainObj;
	public GameObject[] fadeObj;

	public AudioSource musiikki;
	
	Transform camTr;

	public virtual void Awake() {
		camTr = GameObject.Find("Main Camera").GetComponent<Transform>();

		fadeObj[0].SetActive(true);
		fadeObj[1].SetActive(true);
	}

	public virtual void Start() {
		Invoke("KaynnistaMusiikki", 2);
	}

	public virtual IEnumerator Toiminta() {
		//Alkutoimet
		taustaL.Kaynnista();
		
		fadeObj[0].SendMessage("Kaynnista");

		karryL.Kaynnista();
		
		StartCoroutine(KaynnistaElukat());
		
		yield return new WaitForSeconds(3);
		
		MalliPuhu("It's going down!", 4.5f);
		
		// Three seconds have already been waited, so the fade reverses at the movement's
		// configured duration.
		yield return new WaitForSeconds(karryL.kesto - 3);
		
		fadeObj[0].SendMessage("Takaisin");
		
		yield return new WaitForSeconds(1.5f);
		
		//Takaisin toimet
		fadeObj[1].SendMessage("Kaynnista");

		karryTr.localPosition = new Vector3(-20.233f, 2.902f, -0.69f);
		
		camTr.position = new Vector3(camTr.position.x - 20, camTr.position.y, camTr.position.z);
		
		karryL.liikkuminen = new Vector2(0, -4.78f);
		// kesto is set before the waits below read it, so the second leg waits 8.5 + 1.5 seconds
		// after its speech line.
		karryL.kesto = 8.5f;
		karryL.KaynnistaMehustus();
		
		yield return new WaitForSeconds(3.5f);
		
		MalliPuhu("Is this\nthe real life?", 6);
		
		yield return new WaitForSeconds(karryL.kesto + 1.5f);
		
		fadeObj[1].SendMessage("Takaisin");
		
		yield return new WaitForSeconds(2);
	}

	public virtual void MalliPuhu(string teksti, float aika) {
		if (malli != null) StartCoroutine(malli.Puhu(teksti, aika));
	}

	public virtual IEnumerator KaynnistaElukat() {
		SpriteAnimaatio[] elukkaAnim = elukatMainObj.GetComponentsInChildren<SpriteAnimaatio>();
		
		foreach (SpriteAnimaatio skripti in elukkaAnim) {
			skripti.Kaynnista();
			yield return new WaitForSeconds(Random.Range(0.005f, 0.5f));
		}
	}

	public virtual void KaynnistaMusiikki() {
		musiikki.Play();
	}
}
