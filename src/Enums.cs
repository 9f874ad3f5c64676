/// <summary>Numbered as UI.ITEM_AVATAR and the shop data use them.</summary>
public enum ItemType
{
    Box = 0,
    Accelerator = 1,
    CourageShield = 2,
    LifeRelay = 3,
    FinalRush = 4,
    FlyingShoe = 5
}

public enum PriceType
{
    Coin,
    Diamond,
    Redeem
}

/// <summary>The first character is free.</summary>
public enum CharacterType
{
    Boy = 0,
    Girl = 1,
    Ninja = 2,
    Knight = 3
}

public enum Skill
{
    MAGNET,
    FLY,
    FLY_DISTANCE,
    FLY_LAST,
    SHIELD
}

public enum CoinType
{
    MAGNET,
    FLY,
    SHIELD
}
