/// <summary>
/// Lintu states; the tests expect laskeutunut once a bird has landed and eiKaytossa once it is
/// gone.
/// </summary>
public enum LintuTilat { eiKaytossa, laskeutunut, lentaaPois }
