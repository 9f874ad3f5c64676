/*
 * Holds a public static string; Start, Update and OnGUI have empty bodies.
 */
using UnityEngine;

public class SLDebug : MonoBehaviour
{
    public static string STTEXT = string.Empty;
    void Start()
    {
    }

    void Update()
    {

    }

    void OnGUI()
    {
    }
}
