/*
 * Loads the 29 tile prefabs of the current theme, so GamePlay.CURRENT_THEME must be set before
 * construction.
 */
using UnityEngine;

public class TileNewManager
{
	public static TileNewManager I;
	
	public UnityEngine.Object[] MAP_TILE;
	
	public TileNewManager ()
	{
		this.MAP_TILE = new UnityEngine.Object[29];
		
		for (int i = 0; i < MAP_TILE.Length; i++) {
			this.MAP_TILE [i] = Resources.Load ("MapTile/" + GamePlay.CURRENT_THEME + "/" + i);
		}
	}
}
