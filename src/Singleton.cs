using UnityEngine;

// Holds the scene's one instance of T, set when it wakes.
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{

    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = this as T;
    }

}
