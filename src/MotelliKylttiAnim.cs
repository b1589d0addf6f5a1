/*
 * When enabled, runs two endless coroutines on the sign's renderer. One switches it off and on
 * twice after a random pause of 5 to 30 seconds. The other alternates alpha between 0.91 and 1
 * every 1/30 second.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MotelliKylttiAnim : MonoBehaviour {
	public SpriteRenderer sr;

	public virtual IEnumerator AnimLoop() {
		while (true) {
			yield return new WaitForSeconds(Random.Range(5f, 30f));

			for (int i = 0; i < 2; i++) {
				sr.enabled = false;
				yield return new WaitForSeconds(Random.Range(0.03f, 0.08f));
			
				sr.enabled = true;
				yield return new WaitForSeconds(Random.Range(0.03f, 0.08f));
			}
		}
	}

	public virtual IEnumerator OpacityLoop() {
		while (true) {
			sr.color = new Color(1, 1, 1, 0.91f);
			yield return new WaitForSeconds(0.0333333333f);
			
			sr.color = new Color(1, 1, 1, 1);
			yield return new WaitForSeconds(0.0333333333f);
		}
	}

	public virtual void OnEnable() {
		StartCoroutine(AnimLoop());
		StartCoroutine(OpacityLoop());
	}
}
