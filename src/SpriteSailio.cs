/*
 * Holds an inspector-assigned array of kultareuna sprites.
 */
using UnityEngine;

[System.Serializable]
public class SpriteSailio : MonoBehaviour {
	public Sprite[] kultareunat;
}
