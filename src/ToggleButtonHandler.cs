/*
 * Swaps its object's sprite between onSprite and offSprite by SetValue's flag. SetValue needs
 * Awake to have run first.
 */
using UnityEngine;
public class ToggleButtonHandler : MonoBehaviour {
	
	public string onSprite;
	public string offSprite;
	
	private tk2dSprite sprite;
	
	private void Awake() {
		sprite = GetComponent<tk2dSprite>();
	}
	
	public void SetValue(bool isOn) {
		sprite.SetSprite(isOn ? onSprite : offSprite);
	}
}
