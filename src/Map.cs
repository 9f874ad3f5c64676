/*
 * Builds the level as a row of tile prefabs: Awake advances the theme, loads that theme's prefabs
 * and tile sequence, and places seven tiles from x = -600. GamePlay regularly calls
 * CheckNeedToDestroyTileLarge, which appends the next tile once the oldest is far behind the
 * camera. AddATile keeps the live tiles in an eight-slot ring and destroys the oldest. A separate
 * coroutine picks a special item index on a shrinking interval.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class Map : MonoBehaviour
{
    public static Map I;
    public float CURRENT_X = -600f;
    public float CURRENT_Z = 0f;

    private GameObject[] TILES_POOL;
    private int TILES_POOL_INDEX = 0;

    private BetterList<MellaDexTileInfo> MAPNEW_ARRAY;
    private int MAPNEW_INDEX;


    private int num_largetile = 60;

    public static float TILE_STEP_PLUS_FOR_ALL = 40f;
    public static float TILE_STEP = 48f;

    public static int[] SPECIAL_ITEM = new int[] { 51, 55 };
    public static float SPECIAL_ITEM_COUNTING = 30f;
    public static float SPECIAL_ITEM_COUNTING_MIN = 20f;
    public static int SPECIAL_ITEM_INDEX = -1;

    public static int NUM_TYPE_OF_SMALL_TILE = 20;

    private void Awake()
    {
        this.MAPNEW_INDEX = 0;
        GamePlay.CURRENT_THEME++;
        if (GamePlay.CURRENT_THEME >= 3)
        {
            GamePlay.CURRENT_THEME = 0;
        }

        // This must be built before LoadNewMap, because each MellaDexTileInfo reads its prefab
        // from TileNewManager.I.
        TileNewManager.I = new TileNewManager();
        LoadNewMap(GamePlay.CURRENT_THEME);

        Map.I = this;
        this.TILES_POOL = new GameObject[8];
        this.CURRENT_Z = 0;
        this.CURRENT_X = -600f;
        this.TILES_POOL_INDEX = 0;
        this.PreLoadMapNew();
    }

    private void PreLoadMapNew()
    {
        AddATile(getnexttile_object());
        AddATile(getnexttile_object());
        AddATile(getnexttile_object());
        AddATile(getnexttile_object());
        AddATile(getnexttile_object());
        AddATile(getnexttile_object());
        AddATile(getnexttile_object());
    }

    private MellaDexTileInfo getnexttile_object()
    {
        // Reads the sequence as a loop that wraps to the start; assumes the file yielded at least
        // one entry.
        MellaDexTileInfo tile = this.MAPNEW_ARRAY[MAPNEW_INDEX];
        MAPNEW_INDEX++;
        if (MAPNEW_INDEX >= MAPNEW_ARRAY.size)
        {
            MAPNEW_INDEX = 0;
        }
        return tile;
    }

    private int GetIndexLargeTile()
    {
        // Maps elapsed seconds onto the 60 tile indices over 250 seconds, then picks at random
        // from three below to two above. For example, 125 seconds gives 30 and a pick in 27..32,
        // clamped to 0..59.
        int result = (int)(GamePlay.GAME_TIME_SECOND / 250.0f * num_largetile);
        if (result < 0)
        {
            result = 0;
        }
        else if (result >= num_largetile)
        {
            result = num_largetile - 3;
        }

        int result_2 = UnityEngine.Random.Range(result - 3, result + 3);
        if (result_2 < 0)
        {
            result_2 = 0;
        }
        else if (result_2 >= num_largetile)
        {
            result_2 = num_largetile - 1;
        }
        return result_2;
    }

    public IEnumerator CheckNeedToDestroyTileLarge()
    {
        // The slot after TILES_POOL_INDEX holds the oldest live tile, because AddATile always
        // leaves the slot at the index empty.
        int index_temp = TILES_POOL_INDEX + 1;
        if (index_temp == this.TILES_POOL.Length)
        {
            index_temp = 0;
        }
        if (TILES_POOL[index_temp] != null)
        {
            if (TILES_POOL[index_temp].transform.localPosition.x + ((BoxCollider2D)TILES_POOL[index_temp].collider2D).size.x + 560 < GamePlay.I.CAM.transform.localPosition.x)
            {
                yield return new WaitForSeconds(0);

                this.AddATile(getnexttile_object());
            }
        }
    }


    public void AddATile(MellaDexTileInfo atile)
    {
        this.CURRENT_Z -= 0.001f;

        GameObject oneTile = Instantiate(atile.OBJECT) as GameObject;

        oneTile.transform.parent = this.transform;
        oneTile.transform.localScale = Vector3.one;
        // Each tile sits slightly nearer in z than the last; the next x advances by this tile's
        // collider width plus the gap DX.
        oneTile.transform.localPosition = new Vector3(CURRENT_X, 0, CURRENT_Z - 1f);
        this.CURRENT_X += ((BoxCollider2D)oneTile.collider2D).size.x;
        this.CURRENT_X += atile.DX;

        TILES_POOL[TILES_POOL_INDEX] = oneTile;
        TILES_POOL_INDEX++;

        if (TILES_POOL_INDEX == TILES_POOL.Length)
        {
            TILES_POOL_INDEX = 0;
        }

        // Clearing the slot after the write destroys the oldest tile, so once the ring is full,
        // seven tiles stay alive and the current slot is empty.
        if (TILES_POOL[TILES_POOL_INDEX] != null)
        {
            Destroy(this.TILES_POOL[TILES_POOL_INDEX]);
            this.TILES_POOL[TILES_POOL_INDEX] = null;
        }
    }

    private void Start()
    {
        StartCoroutine(new_special_Item());
    }

    private void Update()
    {
    }


    IEnumerator new_special_Item()
    {
        yield return new WaitForSeconds(SPECIAL_ITEM_COUNTING);

        // The wait drops by one second per item, from 30 down to 20; these statics are not reset
        // in this class, so the shorter wait carries into later levels.
        SPECIAL_ITEM_COUNTING -= 1;
        if (SPECIAL_ITEM_COUNTING < SPECIAL_ITEM_COUNTING_MIN)
        {
            SPECIAL_ITEM_COUNTING = SPECIAL_ITEM_COUNTING_MIN;
        }
        SPECIAL_ITEM_INDEX = SPECIAL_ITEM[UnityEngine.Random.Range(0, SPECIAL_ITEM.Length)];
        StartCoroutine(new_special_Item());
    }

    public void LoadNewMap(int index)
    {
        Debug.Log("LoadNewMap :" + GamePlay.CURRENT_THEME);
        this.MAPNEW_INDEX = 0;
        this.MAPNEW_ARRAY = new BetterList<MellaDexTileInfo>();


        TextAsset textContent = Resources.Load("MapTile/MapData/" + index) as TextAsset;
        string[] arrOneLines = textContent.text.Split('\n');
        for (int i = 0; i < arrOneLines.Length; i++)
        {
            string[] arrOneDiem = arrOneLines[i].Split('\t');
            // Each line needs a tile index and an integer gap separated by a tab. Shorter lines,
            // such as a trailing empty one, are skipped, and non-numeric fields make int.Parse
            // throw.
            if (arrOneDiem.Length >= 2)
            {
                int valueIndex = int.Parse(arrOneDiem[0]);
                int valueDx = int.Parse(arrOneDiem[1]);
                MellaDexTileInfo one = new MellaDexTileInfo(valueIndex, valueDx);

                this.MAPNEW_ARRAY.Add(one);
            }
        }
    }
}
