/*
 * A pooled pickup that either circles a planet or falls down the screen, and is collected when it
 * comes within the ship's item radius plus its own radius. One of the two Activate overloads must
 * run before _Update, which moves the item, checks for collection and applies the type's effect.
 * Collection marks the item dead, counts it and either deactivates it at once or plays its clip
 * and deactivates when the clip completes. Deactivate resets position, scale, planet and callback
 * so the object can be activated again.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	/// <summary>
	/// Type codes index both sprites and clips, so they must stay in 0..4 in the arrays' order.
	/// </summary>
	public const int ENERGY = 0;
	public const int MAGNET = 1;
	public const int SHIELD = 2;
	public const int SHIP = 3;
	public const int PLANET_SMALL = 4;

	protected tk2dSpriteAnimator tkAnim;

	private string[] sprites = new string[] { "ITEM_ENERGY", "ITEM_MAGNET", "ITEM_SHIELD", "ITEM_CHR", "planet_small" };
	/// <summary>
	/// A null or empty clip makes collection deactivate at once; PLANET_SMALL has none.
	/// </summary>
	private string[] clips = new string[] { "EnergyClip", "ShieldClip", "ShieldClip", "ShieldClip", null };
	private float distToPlanet = 1f;
	private float radius;
	private float planetRadius;
	private Planet planet;
	private float planetRotationSpeed;
	private int indexInPlanet;
	private float degreeInPlanet;
	private float coff;

	private float rotationSpeed = 100;

	private float speedX;
	private float speedY;

	public float initialSpeedX;
	public float initialSpeedY = -2f;

	private bool isDead;
	private int type;
	private MOVE_TYPE moveType;
	private bool isGotMagnet;

	private void Awake()
	{
		if (tkAnim == null) {
			tkAnim = GetComponent<tk2dSpriteAnimator> ();
		}
	}

	/// <summary>
	/// Returns the item type code, not a System.Type.
	/// </summary>
	public int GetType()
	{
		return type;
	}

	public float GetRadius()
	{
		return radius;
	}

	public bool IsGotMagnet()
	{
		return isGotMagnet;
	}

	/// <summary>
	/// No position is set here: MoveRotate places the item from the planet's position each update,
	/// turning opposite to the planet's rotationSpeed.
	/// </summary>
	public void Activate(int type, MOVE_TYPE moveType, Planet planet, int indexInPlanet)
	{
		Init (type, moveType);

		this.planet = planet;
		this.indexInPlanet = indexInPlanet;
		
		planetRadius = planet.GetRadius ();
		degreeInPlanet = 0f;
		coff = 0f;

		planetRotationSpeed = -planet.rotationSpeed;
	}

	public void Activate(int type, MOVE_TYPE moveType, float x)
	{
		Init (type, moveType);

		// Taking the ship's z keeps the three-dimensional Vector3.Distance test in _Update from
		// being skewed by depth.
		transform.localPosition = new Vector3(x, MainController.TOP, Ship.Instance.transform.localPosition.z);
		speedX = initialSpeedX;
		speedY = initialSpeedY;
	}

	private void Init(int type, MOVE_TYPE moveType)
	{
		this.type = type;
		this.moveType = moveType;
		this.planet = null;

		// Energy items show their clip's first frame, stopped, until collection restarts the clip.
		if(type == ENERGY) {
			tkAnim.Sprite.SetSprite(sprites[type]);
			tkAnim.PlayFrom(clips[type], 0);
			tkAnim.Stop();
		} else {
			tkAnim.Sprite.SetSprite(sprites[type]);
		}

		// Used with the ship's item radius in the collection distance test.
		radius = tkAnim.Sprite.GetBounds().max.x;
		gameObject.SetActive(true);
		
		isDead = false;
		isGotMagnet = false;
	}

	public void Deactivate()
	{
		isDead = true;
		transform.localPosition = new Vector3(0, MainController.TOP, transform.localPosition.z);
		gameObject.SetActive(false);
		// Cleared so a reused item does not inherit an AnimCompleted callback.
		tkAnim.AnimationCompleted = null;
		// Undoes the 2x scale applied when a SHIP item is collected.
		tkAnim.Sprite.scale = new Vector3(1f, 1f, 1f);
		this.planet = null;
	}

	public void UpdateMagnet()
	{
		isGotMagnet = true;

		// coff grows 0.5 per second; each call moves the item that fraction of the way from its
		// current position toward the ship, so at 60 fps it rises about 0.0083 per frame and past
		// 1.0 movement stops.
		coff += Time.deltaTime * 0.5f;

		float m = 1.0f;
		
		if(coff <= m) {
			float x = Ship.Instance.transform.localPosition.x * coff + transform.localPosition.x * (m - coff);
			float y = Ship.Instance.transform.localPosition.y * coff + transform.localPosition.y * (m - coff);
			transform.localPosition = new Vector3(x, y, transform.localPosition.z);
		}
	}

	private void Move()
	{
		transform.localPosition = new Vector3(transform.localPosition.x + speedX * MainController.Instance.worldSpeed * Time.deltaTime, transform.localPosition.y + speedY * MainController.Instance.worldSpeed * Time.deltaTime, transform.localPosition.z);
	}

	private void MoveRotate()
	{
			float deltaTime = Time.deltaTime;

			degreeInPlanet += planetRotationSpeed * deltaTime;
			
			// The index adds an offset of PI*index/(scale*14); with scale 1 and index 7 that is
			// PI/2, a quarter turn from index 0.
			float angleInPlanet = degreeInPlanet * Mathf.PI / 180.0f + Mathf.PI * indexInPlanet / (planet.scale * 14f);
			float len = planetRadius + distToPlanet;
			transform.localPosition = new Vector3(planet.transform.localPosition.x + (len) * Mathf.Cos(angleInPlanet), planet.transform.localPosition.y + (len) * Mathf.Sin(angleInPlanet), planet.transform.localPosition.z);
	}

	public void _Update()
	{
		// Dead non-energy items follow the ship while their collection clip plays.
		if(isDead) {
			if(type != ENERGY) {
				transform.localPosition = Ship.Instance.transform.localPosition;
			}
			return;
		}

		if(isGotMagnet) {
			UpdateMagnet();
		}
		else
		{
			if(moveType == MOVE_TYPE.PLANET) {
				// Items orbiting a planet that has been deactivated are deactivated with it.
				if(planet != null && !planet.gameObject.activeSelf) {
					Deactivate();
					return;
				}

				MoveRotate();
			} else if(moveType == MOVE_TYPE.STATIC) {
				if(transform.position.y < MainController.BOTTOM - 1) {
					Deactivate();
					return;
				}

				Move();
			} else if(moveType == MOVE_TYPE.MOVE) {
				if(transform.position.y < MainController.BOTTOM - 1) {
					Deactivate();
					return;
				}

				Move();
			}

			// In magnet mode, energy items at or below local y 0 start being pulled, with coff
			// starting at 0.01.
			if(MainController.Instance.IsMagnetMode() && type == ENERGY) {
				if(transform.localPosition.y <= 0) {
					isGotMagnet = true;
					coff = 0.01f;

				}
			}
		}

		// isDead is set first so an item is counted and applied only once.
		if(!isDead && !Ship.Instance.IsDead() && Vector3.Distance(Ship.Instance.transform.localPosition, transform.localPosition) < Ship.Instance.GetItemRadius() + radius) {
			isDead = true;
			MainController.Instance.itemCollectedCount++;

			if(clips[type] == null) {
				Deactivate();
			} else if(clips[type].Length > 0) {
				tkAnim.PlayFrom(clips[type], 0f);
				tkAnim.AnimationCompleted = AnimCompleted;
			} else {
				Deactivate();
			}

			if(type == ENERGY) {
				MainController.Instance.AddEnergy(1);
				MainController.Instance.PlaySound(AudioManager.Instance.energy);

			} else if(type == MAGNET) {
				MainController.Instance.SetMagnet(true);
				MainController.Instance.PlaySound(AudioManager.Instance.item);

			} else if(type == SHIELD) {

				MainController.Instance.SetShield(true);
				MainController.Instance.PlaySound(AudioManager.Instance.item);
				
			} else if(type == SHIP) {
				MainController.Instance.ChangeShip();
				MainController.Instance.PlaySound(AudioManager.Instance.item);
				tkAnim.Sprite.scale = new Vector3 (2f, 2f, 1f);

			} else if (type == PLANET_SMALL) {
				// A small planet kills the ship instead of giving a bonus.
				MainController.Instance.OnShipDead(STATE_DEAD.ASTEROID);
			}
		} else {
			// Uncollected items spin at rotationSpeed degrees per second.
			transform.Rotate(new Vector3(0,0,rotationSpeed * Time.deltaTime));
		}


	}

	/// <summary>
	/// Registered on collection, so the item is deactivated only once its clip has finished.
	/// </summary>
	private void AnimCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
	{
		Deactivate();
	}
}
