/*
 * Moves the blackhole down and sideways by its speeds times MainController's world speed, spinning
 * it. It hides the blackhole once it falls below the bottom and ends the run when it touches a
 * living ship. GetForce gives the field's sideways pull.
 */
using UnityEngine;
public class Blackhole : MonoBehaviour {
	
	public float initialSpeedX;
	public float initialSpeedY = -2;
	
	public float rotationSpeed;
	public float speedX;
	public float speedY;
	
	// Within this radius of its centre the blackhole pulls the ship sideways; its core is the sprite.
	public float fieldRadius = 3;
	public float forcePower = 3;
	
	protected tk2dSprite tkSpr;
	
	private float radius;
	
	private void Awake() {
		tkSpr = GetComponent<tk2dSprite>();
		// The radius is the sprite bounds' right edge, read once in Awake, and is used for both
		// the hide check and the ship contact.
		radius = tkSpr.GetBounds().max.x;
	}
	
	public void _Update() {
		transform.localPosition = new Vector3(transform.localPosition.x + speedX * MainController.Instance.worldSpeed * Time.deltaTime, transform.localPosition.y + speedY * MainController.Instance.worldSpeed * Time.deltaTime, transform.localPosition.z);
		transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
		if(transform.localPosition.y < -radius + MainController.BOTTOM - 1) {
			gameObject.SetActive(false);
			return;
		}
		// Ends the run when the centres come closer than both radii added. The IsDead check stops
		// the call once the ship has crashed.
		if(!Ship.Instance.IsDead() && Vector3.Distance(Ship.Instance.transform.position, transform.position) < Ship.Instance.GetPlanetRadius() + radius) {
			MainController.Instance.OnShipDead(0);
		}
	}
	
	public bool IsActive() {
		return gameObject.activeSelf;
	}
	
	// The sideways pull toward the centre grows from 0 at the field's edge to forcePower at the centre.
	public float GetForce(Vector3 position) {
		float dist = Vector3.Distance(position, transform.position);
		if(dist >= fieldRadius) return 0;
		// With forcePower 3 and fieldRadius 3, a ship 1.5 away gets 3 × (1 − 0.5) = 1.5. The value
		// is positive left of the centre, so the ship is pushed toward it.
		float force = forcePower * (1 - dist / fieldRadius);
		if(position.x == transform.position.x) return 0;
		return position.x < transform.position.x ? force : -force;
	}
	
	public float GetFieldRadius() {
		return fieldRadius;
	}
	
	public void Activate(float x) {
		gameObject.SetActive(true);
		// Starting fieldRadius above TOP brings the whole field in from off screen.
		transform.localPosition = new Vector3(x, MainController.TOP + fieldRadius, Ship.Instance.transform.localPosition.z);
		speedX = initialSpeedX;
		speedY = initialSpeedY;
		rotationSpeed = -30;
	}
}
