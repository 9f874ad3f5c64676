/*
 * Builds a strip of ground tiles from editor context menu actions. data holds space-separated
 * sprite indices, and each index becomes a child SpriteRenderer placed to the right of the earlier
 * tiles with a 0.5 unit overlap. SetCollider then sizes the parent's BoxCollider2D from the summed
 * tile widths.
 */
using UnityEngine;

/// <summary>
/// script dùng để ghép các background với nhau
/// </summary>
[AddComponentMenu("NGUI/STUI/UIMapGround")]
public class UIMapGround : UIWidgetContainer
{
    public Sprite[] spSources;

    public string data;
    [ContextMenu("Genergate Tiles")]
    public void GenElement()
    {
        ClearChild();

        int[] listTiles = StUtil.convertArrayInt(data.Split(' '));
        if (listTiles != null)
        {
            for (int i = 0; i < listTiles.Length; i++)
            {
                int typeTile = listTiles[i];
                GameObject item = NGUITools.AddChild(gameObject);
                item.name = string.Format("tile_{0}", i);
                SpriteRenderer sp = item.AddComponent<SpriteRenderer>();
                // Each value in data is used directly as an index into spSources.
                sp.sprite = spSources[typeTile];
                sp.sortingOrder = -3;

                //pixel X position
                float posX = 0;
                // Sums the widths of all earlier tiles, each reduced by 0.5. For example, tiles 4
                // and 6 wide put the third tile at 3.5 + 5.5 = 9.
                for (int j = i - 1; j >= 0; j--)
                {
                    int tile = listTiles[j];
                    posX += (spSources[tile].bounds.size.x - 0.5f);
                }
                item.transform.localPosition = new Vector3(posX, 0, 0);
            }
        }

        SetCollider();
    }

    [ContextMenu("Clear Child")]
    public void ClearChild()
    {
        int num = transform.childCount;
        for (int i = 0; i < num; i++)
        {
            // The count is taken before the loop, and the first child is destroyed each time
            // because the child list shrinks with every removal.
            NGUITools.DestroyImmediate(transform.GetChild(0).gameObject);
        }
    }

    [ContextMenu("Set Collider")]
    public void SetCollider()
    {
        int num = transform.childCount;

        float pixelX = 0;
        for (int i = 0; i < num; i++)
        {
            pixelX += transform.GetChild(i).GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        }

        // With a local y of 100, y is 20 and the collider centre y is 30; with a local y of 120,
        // the centre y is 50.
        float y = 120 - gameObject.transform.localPosition.y;
        float posY = 50 - y;

        gameObject.transform.parent.GetComponent<BoxCollider2D>().size = new Vector2(pixelX - 17, 115);
        gameObject.transform.parent.GetComponent<BoxCollider2D>().center = new Vector2((pixelX - 17)/2, posY);

        Debug.Log(pixelX);
    }
}
