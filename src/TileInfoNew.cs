using UnityEngine;

public class TileInfoNew
{
	/// <summary>
	/// DX is a float here but an int in MellaDexTileInfo.
	/// </summary>
	public float DX;
	public int INDEX;
}
