/*
 * Controls the player ship: tap-reversed sideways drift, screen wrapping, black-hole pull, shield
 * and ship-change blinking, and a tumbling death animation. InitPlay resets state and tweens the
 * ship up, and _Update does nothing until that tween calls StartPlay. SetDead either downgrades an
 * upgraded ship with a grace period or starts the death tumble, and SetShield steps the shield
 * through on, disappearing and off. Instance points at the last awakened ship.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Ship : MonoBehaviour {


	/// <summary>
	/// Collision radii are the sprite radius scaled: items reach 1.2 times it, planets 0.9 times.
	/// </summary>
	const float ITEM_COLLISION = 1.2f;
	const float PLANET_COLLISION = 0.9f;


	public const float SHIP_Y = -4.8f;
	
	

	protected tk2dSpriteAnimator tkAnim;

	protected tk2dSpriteAnimator fxAnim;

	public float initialSpeedX = 3f;
	public float initialSpeedY; 

	
	public float forceX;
	public float targetSpeedX;

	float targetSpeedDiff;

	public float speedX;
	public float speedY;
	
	float angle;
	
	float radius;

	
	public static Ship Instance;




	public const int SHIELD_OFF = 0;
	public const int SHIELD_ON = 1;
	public const int SHIELD_DISAPPEAR = 2;


	public int shieldState = SHIELD_OFF;
	public float shieldRemainTime; //6sec


	int shipNum;
	/// <summary>
	/// SetDead ignores hits while IsShipChange holds (value 0 or more); InitPlay sets -1.
	/// </summary>
	public float changeRemainTime;


	void Awake () 
	{
		tkAnim = GetComponent<tk2dSpriteAnimator>();
		radius = tkAnim.Sprite.GetBounds().max.x;

		// The shield and magnet effect animator is a sibling named fx under the same parent,
		// hidden until a power-up shows it.
		fxAnim = transform.parent.transform.Find("fx").gameObject.GetComponent<tk2dSpriteAnimator>();
		fxAnim.gameObject.SetActive(false);

		Instance = this;

		Debug.Log("ship radius " + radius);
	}

	public void ChangeShip(int shipNum)
	{
		this.shipNum = shipNum;
		tkAnim.PlayFrom("Ship" + shipNum + "Clip", 0);
		isNewShip = shipNum > 1;
	}

	//----------------- public -----------------
	public float GetRadius()
	{
		return radius;
	}

	public float GetPlanetRadius()
	{
		return radius*PLANET_COLLISION;
	}
	
	public float GetItemRadius()
	{
		return radius*ITEM_COLLISION;
	}

	public bool IsShipChange()
	{
		return changeRemainTime >= 0;
	}
	
	
	/// <summary>
	/// An upgraded ship (number above 1) absorbs the hit by reverting to ship 1 and starting the
	/// change timer; otherwise the first call starts a one-second tumble. Code 0 throws the ship
	/// toward the centre at speed 8 and upward; other codes drift it toward the centre and down.
	/// </summary>
	public void SetDead(int code)
	{
		if(IsShipChange())
			return;


		if(isNewShip)
		{
			ChangeShip(1);

			changeRemainTime = MainController.SHIP_CHANGE_DURATION;
		}
		else
		{
			if(!isDead)
			{
				isDead = true;
				
				if(code == 0)
				{
					speedX = 8 * (transform.localPosition.x > 0 ? -1 : 1);
					speedY = 2;
				}
				else
				{
					speedX = (transform.localPosition.x > 0 ? -1 : 1);
					speedY = - 2;
				}
				
				
				deadAnimRemainTime = 1;
			}


		}


		isShaking = false;
	}
	
	bool isDead = false;
	
	bool isDeadAnimEnd = false;
	
	public bool IsDead()
	{
		return isDead;
	}

	public bool IsDeadAnimEnd()
	{
		return isDeadAnimEnd;
	}
	
	float deadAnimRemainTime = 0;

	public bool isNewShip;

	bool isStarted = false;

	void Start () 
	{
	}

	public void InitPlay()
	{
		speedX = 0;
		targetSpeedX = initialSpeedX;
		targetSpeedDiff = 0;
		speedY = initialSpeedY;

		forceX = 0;
		
		
		isDead = false;
		isDeadAnimEnd = false;
		
		angle = 0;	
		
		shieldState = SHIELD_OFF;
		shieldRemainTime = -1;
		changeRemainTime = -1;


		isShaking = false;

		tkAnim.Sprite.color = Color.white;

		// Starts at -6.8 and tweens up to SHIP_Y over 0.5 seconds.
		transform.localPosition = new Vector3(0,-6.8f , transform.localPosition.z);
		ChangeShip(1);

		isStarted = false;

		transform.DOLocalMoveY(SHIP_Y, 0.5f).OnComplete(StartPlay);

		transform.eulerAngles = new Vector3(0,0,0);
	}

	void StartPlay()
	{
		isStarted = true;
	}
	
	public void _Update()
	{
		
		if(!isStarted)
			return;


		if(isDead)
		{
			transform.localPosition = new Vector3(transform.localPosition.x + speedX * Time.deltaTime,transform.localPosition.y + speedY * Time.deltaTime,transform.localPosition.z);
			
			angle += 20;
			
			transform.eulerAngles = new Vector3(0,0,angle);
			
			
			deadAnimRemainTime -= Time.deltaTime;
			
			if(deadAnimRemainTime <= 0)
			{
				isDeadAnimEnd = true;
			}
		}
		else
		{
			float ship_speedY_seed = MainController.Instance.worldSpeed;

			// Both axes of movement scale with worldSpeed, capped at MAX_CONTROL_SPEED.
			if(ship_speedY_seed > MainController.MAX_CONTROL_SPEED)
			{
				ship_speedY_seed = MainController.MAX_CONTROL_SPEED;
			}

			if(MainController.Instance.isWormholePassing)
			{

				

			}
			else
			{
				if(Input.GetMouseButtonDown(0))
				{
					// A tap flips the target direction and restarts from zero speed;
					// targetSpeedDiff reaches the new target in 0.2 seconds, e.g. target -3 gives
					// -15 per second.
					targetSpeedX *= -1;
					targetSpeedDiff = targetSpeedX/0.2f;

					speedX = 0;

					angle = 0;




					MainController.Instance.tapCount++;
				}

				// Before the first tap targetSpeedDiff is 0, so speedX stays 0 until a tap.
				if(targetSpeedX > 0 && speedX < targetSpeedX)
				{
					speedX += targetSpeedDiff * Time.deltaTime;
					if(speedX > targetSpeedX)
					{
						speedX = targetSpeedX;
					}
				}
				else if(targetSpeedX < 0 && speedX > targetSpeedX)
				{
					speedX += targetSpeedDiff * Time.deltaTime;
					if(speedX < targetSpeedX)
					{
						speedX = targetSpeedX;
					}

				}
			
				if(shieldRemainTime > 0)
				{
					shieldRemainTime -= Time.deltaTime;

					// While disappearing, the sprite toggles transparent every tenth of playTime.
					if(shieldState == Ship.SHIELD_DISAPPEAR)
					{
						//spr.color -깜빡
						if((int)(MainController.Instance.playTime*10)%2 == 0)
						{
							tkAnim.Sprite.color = new Color(1,1,1,0);
						}
						else
						{
							tkAnim.Sprite.color = Color.white;
						}
					}





					// When the timer runs out, an active shield becomes disappearing with a fresh
					// SHIELD_DURATION2 timer, and a disappearing one turns off.
					if(shieldRemainTime <= 0)
					{
						tkAnim.Sprite.color = Color.white;

						if(shieldState == SHIELD_ON)
						{
							SetShield(SHIELD_DISAPPEAR);
						}
						else
						{
							SetShield(SHIELD_OFF);
						}
					}
				}



				if(changeRemainTime > 0)
				{
					changeRemainTime -= Time.deltaTime;

					//spr.color -깜빡
					if((int)(MainController.Instance.playTime*10)%2 == 0)
					{
						tkAnim.Sprite.color = new Color(1,1,1,0);
					}
					else
					{
						tkAnim.Sprite.color = Color.white;
					}

					if(changeRemainTime <= 0)
					{
						tkAnim.Sprite.color = Color.white;
					}
				}
					
				
				if(MainController.Instance.blackhole.IsActive())
				{
					forceX = MainController.Instance.blackhole.GetForce(transform.position);
				}
				else
				{
					forceX = 0;	
				}

				// The black-hole pull is added to x directly, without the worldSpeed factor.
				transform.localPosition = new Vector3(transform.localPosition.x + (forceX + speedX*ship_speedY_seed)*Time.deltaTime,
				                                      transform.localPosition.y + speedY * ship_speedY_seed * Time.deltaTime,
				                                      transform.localPosition.z);
				
				
				
				// Wraps across the edges at plus or minus WIDTH/2, e.g. WIDTH 10 turns x 5.2 into
				// -4.8.
				if(transform.localPosition.x < -(MainController.WIDTH*0.5f))
				{
					transform.localPosition = new Vector3(transform.localPosition.x + MainController.WIDTH,
					                                      transform.localPosition.y,
					                                      transform.localPosition.z);
				}
				if(transform.localPosition.x > (MainController.WIDTH*0.5f))
				{
					transform.localPosition = new Vector3(transform.localPosition.x - MainController.WIDTH,
					                                      transform.localPosition.y,
					                                      transform.localPosition.z);
				}
				
				
				
				// Tilts 1 degree per frame toward the direction of motion, clamped to 10 either
				// way.
				if(speedX > 0)
				{
					angle -= 1;
					if(angle < -10)
					{
						angle = -10;
					}
				}
				else if(speedX < 0)
				{
					angle += 1;
					if(angle > 10)
					{
						angle = 10;
					}
				}				
				
				transform.eulerAngles = new Vector3(0,0,angle);

			}//end if wormhole passing
		}//end if isDead

		// Runs on every frame after StartPlay, alive or dead, so the effect tracks the ship.
		fxAnim.transform.position = transform.position;
	}



	//---------------- SHIELD -----------------

	public void SetShield(int state)
	{
		shieldState = state;

		if(state == SHIELD_OFF)
		{
			tkAnim.Sprite.color = Color.white;
			fxAnim.gameObject.SetActive(false);
			shieldRemainTime = -1;
		}
		else if(state == SHIELD_ON)
		{
			fxAnim.gameObject.SetActive(true);
			fxAnim.PlayFrom("ShieldEffect", 0);
			shieldRemainTime = MainController.SHIELD_DURATION;
		}
		else //SHIELD_DISAPPEAR
		{
			shieldRemainTime = MainController.SHIELD_DURATION2;
		}

	}

	/// <summary>
	/// Shares fxAnim with the shield, so disabling the magnet also hides a shield effect.
	/// </summary>
	public void SetMagnet(bool enable)
	{
		fxAnim.gameObject.SetActive(enable);

		if(enable)
		{

			fxAnim.PlayFrom("MagEffect",0);
		}
	}

	public void Pause(bool enable)
	{
		if(enable)
		{
			if(tkAnim)
			{
				tkAnim.Pause();
			}
			if(fxAnim)
				fxAnim.Pause();
		}
		else
		{
			if(tkAnim)
			{
				tkAnim.Resume();
			}
			if(fxAnim)
				fxAnim.Resume();
		}
	}

	public void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Waste")
		{
			MainController.Instance.OnShipDead(0);
		}
	}



	bool isShaking;
	/// <summary>
	/// Jitters y within 0.2 of SHIP_Y every 0.03 seconds until ShakeEnd or SetDead clears
	/// isShaking.
	/// </summary>
	IEnumerator Shake()
	{
		while(isShaking)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, Ship.SHIP_Y+Random.value*0.4f - 0.2f, transform.localPosition.z);
			yield return new WaitForSeconds(0.03f);
		}


	}

	public void ShakeStart()
	{
		if(isShaking)
		{
			return;
		}

		isShaking = true;
		StartCoroutine(Shake());
	}

	/// <summary>
	/// The coroutine exits at its next check without moving the ship again, so this reset holds.
	/// </summary>
	public void ShakeEnd()
	{
		isShaking = false;
		transform.localPosition = new Vector3(transform.localPosition.x, Ship.SHIP_Y, transform.localPosition.z);
	}
}
