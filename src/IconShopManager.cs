/*
 * Loads shop icon sprites through a lazily created loader. The first Instance access creates a new
 * GameObject, adds this component and initializes it with the shop icon path, and later accesses
 * reuse that object. getSpriteName maps three item types to sprite names, and getSpriteItem looks
 * the name up through the instance.
 */
using UnityEngine;

public class IconShopManager : ResourceLoaderMulti
{
    private static IconShopManager mInstance;

    public IconShopManager(string value)
        : base(value)
    {

    }

    public static IconShopManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject obj = new GameObject();
                mInstance = obj.AddComponent<IconShopManager>();
                mInstance.Init(PathData.shopIcon);
            }
            return mInstance;
        }
    }

	public static string getSpriteName(ItemType type)
	{
		// Item types not handled in the switch return this empty name.
		string name = string.Empty;

        switch (type)
        {
            case ItemType.Accelerator:
                name = "UI_icon2_63";
                break;
            case ItemType.LifeRelay:
                name = "UI_icon2_5";
                break;
            case ItemType.FinalRush:
                name = "UI_icon2_6";
                break;
        }
		return name;
	}

    public static Sprite getSpriteItem(ItemType type)
    {
        string name = getSpriteName(type);
        return Instance.getSprite(name);
    }
}
