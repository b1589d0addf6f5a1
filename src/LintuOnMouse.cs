/*
 * Forwards a mouse press on this object's collider to the linked bird.
 */
using UnityEngine;

[System.Serializable]
public class LintuOnMouse : MonoBehaviour {
	public Lintu lintu;

	public virtual void OnMouseDown() {
		lintu.OnLintuPainettu();
	}
}
