/*
 * Holds references to a sellable worker's gold border and its text fields.
 */
using UnityEngine;

[System.Serializable]
public class MyytavaWorkerObjekti : MonoBehaviour {
	public GameObject kultareuna;

	public TextMesh nimi;
	public TextMesh etuliite;
	public TextMesh ammatti;
	public TextMesh hinta;
}
