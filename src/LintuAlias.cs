/*
 * Holds one bird variant: three sprites and a selection weight tn from 0 to 1.
 */
using UnityEngine;

[System.Serializable]
public class LintuAlias {
	public Sprite[] spritet = new Sprite[3];
 
	[Range(0, 1)]
	public float tn = 1;

	public LintuAlias() {
		spritet = new Sprite[3];
		tn = 1;
	}
}
