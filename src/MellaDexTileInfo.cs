/*
 * Pairs a tile index and its following gap with the prefab resolved from TileNewManager.I at
 * construction.
 */
using UnityEngine;

public class MellaDexTileInfo
{
	public UnityEngine.Object OBJECT;
	public int DX;
	public int INDEX;
	
	public MellaDexTileInfo (int index, int dx)
	{
        this.INDEX = index;
        this.DX = dx;
        this.OBJECT = TileNewManager.I.MAP_TILE[this.INDEX];
	}
}
