using UnityEngine;
using UnityEngine.UI;

// This class is responsible for Settings widgets on UISettingsMenu
public class SettingsItem : MonoBehaviour {

	public Sprite normalSprite;
	public Sprite selectedSprite;
	public Image buttonImage;

    

}
