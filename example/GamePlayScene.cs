using UnityEngine;

public static partial class Scenes
{
    static void GamePlayScene()
    {
    }
}

public static partial class Prefabs
{
    static void RegisterGamePlay()
    {
    }
}
