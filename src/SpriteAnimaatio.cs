using System.Collections;
using UnityEngine;

[System.Serializable]
public class SpriteAnimaatio : MonoBehaviour {
	public SpriteRenderer sr;
	public Sprite[] spritet;
	public bool kaynnistaAlussa;

	// Each start or stop ends the loop that runs, so two never run at once.
	int kierros;

	public virtual void Start() {
		if (kaynnistaAlussa) Kaynnista();
	}

	public virtual void Kaynnista() {
		StartCoroutine(Animoi(++kierros));
	}

	public virtual void Pysayta() {
		kierros++;
	}

	IEnumerator Animoi(int oma) {
		for (int i = 0; oma == kierros; i++) {
			sr.sprite = spritet[i % spritet.Length];
			yield return new WaitForSeconds(0.1f);
		}
	}
}
