using UnityEngine;

/// <summary>
/// Base for scripts with one instance in the scene: Instance is the live one (kept from its Awake,
/// so it is found while hidden), or a new object holding one when the scene has none. It is not
/// kept across scenes.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    _instance = obj.AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this as T;
    }
}
