/*
 * Wraps one grid cell's image, button and marker. AsetaGridMerkki hides the marker with zero alpha
 * when given null, and AsetaKoko scales the cell equally in x and y.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class VaateGridElement : MonoBehaviour {
    public Image kuva;
    public Button nappi;
    public Image gridMerkki;

    public RectTransform tr;

    public virtual void AsetaGridMerkki(Sprite _sprite) {
        gridMerkki.color = new Color(1, 1, 1, (_sprite != null) ? 1 : 0);
	    gridMerkki.sprite = _sprite;
    }

	public virtual void AsetaKoko(float koko) {
	    tr.localScale = new Vector3(koko, koko, 1);
	}
}
