/*
 * Fills the object with a numRow by numCol grid of copies of Tobj, spaced spWidth apart in x and
 * spHeight apart in y from the local origin. ClearChild first removes every existing child.
 */
using UnityEngine;

public class UIMapItem : UIWidgetContainer
{
    public GameObject Tobj;
    public int numRow;
    public int numCol;
    public float spWidth;
    public float spHeight;

    [ContextMenu("Genergate Tiles")]
    public void GenElement()
    {
        ClearChild();

        for (int i = 0; i < numRow; i++)
        {
            for (int j = 0; j < numCol; j++)
            {
                GameObject item = NGUITools.AddChild(gameObject, Tobj);
                item.layer = Tobj.layer;
                item.name = string.Format("item_{0}_{1}", i, j);
                // For example, with spWidth 64 and spHeight 32, item_2_3 sits at (192, 64).
                float posX = spWidth * j;
                float posY = spHeight * i;
                item.transform.localPosition = new Vector3(posX, posY, 0);
            }
        }
    }

    [ContextMenu("Clear Child")]
    public void ClearChild()
    {
        int num = transform.childCount;
        for (int i = 0; i < num; i++)
        {
            NGUITools.DestroyImmediate(transform.GetChild(0).gameObject);
        }
    }
}
