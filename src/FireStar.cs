/*
 * Moves a fire star down the field by its speeds times MainController's world speed, spinning it.
 * It hides the star once it falls below the bottom and ends the run when it touches a living ship.
 * Activate shows it just above the top, with the initial speeds and a spin of 90 degrees per
 * second.
 */
using UnityEngine;
public class FireStar : MonoBehaviour {
	
	public float initialSpeedX;
	public float initialSpeedY = -2;
	
	public float rotationSpeed;
	public float speedX;
	public float speedY;
	
	protected tk2dSprite tkSpr;
	
	private float radius;
	
	private void Awake() {
		tkSpr = GetComponent<tk2dSprite>();
		radius = tkSpr.GetBounds().max.x;
	}
	
	public void _Update() {
		transform.localPosition = new Vector3(transform.localPosition.x + speedX * MainController.Instance.worldSpeed * Time.deltaTime, transform.localPosition.y + speedY * MainController.Instance.worldSpeed * Time.deltaTime, transform.localPosition.z);
		transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
		if(transform.localPosition.y < -radius + MainController.BOTTOM - 1) {
			gameObject.SetActive(false);
			return;
		}
		if(!Ship.Instance.IsDead() && Vector3.Distance(Ship.Instance.transform.position, transform.position) < Ship.Instance.GetPlanetRadius() + radius) {
			MainController.Instance.OnShipDead(0);
		}
	}
	
	public float GetRadius() {
		return radius;
	}
	
	public void Activate(float x) {
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(x, MainController.TOP + radius, Ship.Instance.transform.localPosition.z);
		speedX = initialSpeedX;
		speedY = initialSpeedY;
		rotationSpeed = 90;
	}
}
