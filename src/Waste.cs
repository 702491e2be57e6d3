/*
 * Falling, spinning debris sprite that a caller reuses: Activate picks an image and places it just
 * above the top edge at the ship's depth, and the caller's per-frame _Update moves it down scaled
 * by worldSpeed and hides it once it is below the bottom.
 */
using UnityEngine;
public class Waste : MonoBehaviour {
	
	private float speedX;
	private float speedY;
	private int type;
	private float rotationSpeed;
	private tk2dSprite sprite;
	
	private void Awake() {
		sprite = GetComponent<tk2dSprite>();
	}
	
	// Use this for initialization
	private void Start () {
		speedX = 0;
		speedY = -2;
	}
	
	public void _Update () {
		if(transform.position.y < MainController.BOTTOM - 1) {
			Deactivate();
			return;
		}
		Move();
	}
	
	private void Move() {
		transform.localPosition = new Vector3(transform.localPosition.x + speedX * MainController.Instance.worldSpeed * Time.deltaTime, transform.localPosition.y + speedY * MainController.Instance.worldSpeed * Time.deltaTime, transform.localPosition.z);
		transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
	}
	
	public void Activate(int type, float x) {
		if(type == -1) this.type = Random.Range(0, 6);
		else this.type = type;
		sprite.SetSprite(string.Format("waste_0{0}", this.type));
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(x, MainController.TOP + 1, Ship.Instance.transform.localPosition.z);
		// The value is 14 to 19, and its parity sets the spin direction: 16 gives +16 degrees per
		// second, 17 gives -17.
		int speed = Random.Range(14, 20);
		if(speed % 2 == 0) rotationSpeed = speed;
		else rotationSpeed = -speed;
	}
	
	public void Deactivate() {
		gameObject.SetActive(false);
	}
}
