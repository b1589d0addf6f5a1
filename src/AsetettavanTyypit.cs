/// <summary>
/// Values for UDMerkki.asetettavanTyyppi; the example uses the two prestige ones.
/// </summary>
public enum AsetettavanTyypit { eiMikaan, asetaOmaPrestige, asetaSeuraavaPrestige }
