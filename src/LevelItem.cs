using UnityEngine;

// A level's button on the level selection screen.
public class LevelItem : MonoBehaviour
{

}
