/*
 * Builds the item shop list on Awake. It loads a JSON array from the resources path, instantiates
 * one item prefab per entry under the grid, fills each item from its node, and then has the grid
 * lay them out. The item prefab is loaded once and cached in a static field shared by all
 * instances.
 */
using UnityEngine;

public class ItemGameShop : MonoBehaviour
{
    public UIGrid gridContent;
    public UIScrollView scrollview;
    private BetterList<ItemGame> itemStores;
    private static Object itemStoreObj;

    void Awake()
    {
        loadFromData();
    }

    public void loadFromData()
    {
        TextAsset tmp = Resources.Load(PathData.shopItemGame) as TextAsset;
        if (tmp != null) //load from local
        {
            SimpleJSON.JSONNode jsonNode = SimpleJSON.JSONNode.Parse(tmp.text);
            if (jsonNode != null)
            {
                itemStores = new BetterList<ItemGame>();
                for (int i = 0; i < jsonNode.Count; i++)
                {
                    // The entry's id is read here only to name the created object; assignData
                    // reads it again along with the rest of the fields.
                    ItemGame first = createItem(jsonNode[i]["id"].AsInt);
                    if (first != null)
                    {
                        first.assignData(jsonNode[i]);
                        itemStores.Add(first);
                    }
                }
            }
            gridContent.Reposition();
        }
    }

    public ItemGame createItem(int id)
    {
        if (itemStoreObj == null)
        {
            itemStoreObj = Resources.Load("Shop/itemGame");
        }

        if (itemStoreObj != null)
        {
            GameObject go = Instantiate(itemStoreObj) as GameObject;
            if (go != null)
            {
                go.transform.parent = gridContent.transform;

                // The transform is reset after reparenting so that only the grid's Reposition
                // decides where the item sits.
                go.transform.localScale = Vector3.one; 
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localPosition = Vector3.zero;
                go.name = string.Format("itemGame{0}", id);
                return go.GetComponent<ItemGame>();
            }
        }
        return null;
    }

}
