/*
 * Scrolling, spinning wormhole that calls MainController.OnWormhole when it overlaps the living
 * ship; its radius, read from the sprite bounds in Awake, sets the spawn height and is used in the
 * off-screen and contact checks.
 */
using UnityEngine;
public class Wormhole : MonoBehaviour {
	
	public float initialSpeedX;
	public float initialSpeedY = -2;
	
	public float rotationSpeed;
	public float speedX;
	public float speedY;
	
	protected tk2dSpriteAnimator anim;
	
	private float radius;
	
	private void Awake() {
		anim = GetComponent<tk2dSpriteAnimator>();
		radius = anim.Sprite.GetBounds().max.x;
	}
	
	public void _Update() {
		transform.localPosition = new Vector3(transform.localPosition.x + speedX * MainController.Instance.worldSpeed * Time.deltaTime, transform.localPosition.y + speedY * MainController.Instance.worldSpeed * Time.deltaTime, transform.localPosition.z);
		transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
		// Hides it only once the whole sprite has passed the bottom edge.
		if(transform.localPosition.y < -radius + MainController.BOTTOM - 1) {
			gameObject.SetActive(false);
			return;
		}
		// Contact requires the two centres to be closer than both radii added together minus 0.5.
		// The test runs every frame, so OnWormhole is called on every frame the overlap lasts.
		if(!Ship.Instance.IsDead() && Vector3.Distance(Ship.Instance.transform.position, transform.position) < Ship.Instance.GetPlanetRadius() + radius - 0.5f) {
			MainController.Instance.OnWormhole();
		}
	}
	
	public float GetRadius() {
		return radius;
	}
	
	public void Activate(float x) {
		Util.d("wormhole activated");
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(x, MainController.TOP + radius + 1, Ship.Instance.transform.localPosition.z);
		speedX = initialSpeedX;
		speedY = initialSpeedY;
		int speed = 24;
		if(speed % 2 == 0) rotationSpeed = speed;
		else rotationSpeed = -speed;
		anim.Play();
	}
}
