/*
 * Shows a line of speech in puheTeksti for aika seconds, then empties it.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Ihminen : MonoBehaviour {
	public TextMesh puheTeksti;

	public virtual IEnumerator Puhu(string teksti, float aika) {
		puheTeksti.text = teksti;
		yield return new WaitForSeconds(aika);
		puheTeksti.text = string.Empty;
	}
}
