/// <summary>
/// The ads config; its fields are the config file's JSON keys.
/// </summary>
[System.Serializable]
public class GameConfig
{
	public bool ABaE;
	public bool AInEn;
	public string AdmobIntertialId;
	public string AdmobBannerId;
	public int maInFr;
	public int maFrToSh;
	public int maAuInFr;
	public float InCyDaCo;
	public bool InFrByCuDi;
	public bool auInFrEn;
	public bool AGoPE;
}
