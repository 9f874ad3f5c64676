/// <summary>
/// Shared static settings: Resources paths for shop art, the banner id, starting at -1, and store
/// links for rating and more games.
/// </summary>
public class PathData
{
    public static string shopIcon = "Shop/IconShop";
    public static string shopItemGame = "Shop/ItemGame";

    /// <summary>Id of the banner ButtonPlay creates.</summary>
    public static int adIdBanner = -1;

    public static string urlRate = "market://details?id=APP_ID_PLACEHOLDER";
    public static string urlMoreGames = "market://search?q=pub:PUBLISHER_PLACEHOLDER";
}
