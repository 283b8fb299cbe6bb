using UnityEngine;

// The base of every menu screen; the UI manager shows and hides them.
public class UIScreen : MonoBehaviour
{

    public virtual void OnEnable()
    {
    }

}
