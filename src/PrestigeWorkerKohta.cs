/*
 * Holds the UI references for one prestige worker entry.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PrestigeWorkerKohta : MonoBehaviour {
	public IhminenUI malli;

	public Text nimi;
	public Text enduranceTeksti;
	public int tyoNro;
	public Button upgradeNappi;
	public Text upgradeNappiTeksti;
}
