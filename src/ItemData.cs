/// <summary>
/// An item the player owns: its ItemType number and how many.
/// </summary>
public class ItemData
{
    public int id;
    public int num;

    public ItemData(int id, int num)
    {
        this.id = id;
        this.num = num;
    }
}
