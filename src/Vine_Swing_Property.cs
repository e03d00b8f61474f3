using UnityEngine;

public class Vine_Swing_Property : Trigger_Properties 
{
	float timer;
	public float maxAngle =10f;
	public float omega =1f; //frequency of vine swinging back and forth
	public float lerpRate =20f; //how quickly do you want the vine to look like it is returning to the center	
	public float direction = 1f; //left or right
	public bool swing = false;
	float angle;
	bool locked = false;
	float lockTimer;
	float lockTime = .5f;		//lock out time for vine platforms to prevent multiple sounds from playing.

	public override void OnGeorgeEnter()
	{
		if (!locked)
		{
			SoundManager.Instance.PlaySound (SoundManager.SoundType.SFX, "land_vine");
			timer = 0;
			swing = true;
			lockTimer = 0;
			locked = true;
			direction = Mathf.Sign(GameManager.Instance._playerState.GetComponent<PlayerData>().rb.velocity.x);
			base.OnGeorgeEnter ();
		}
	}

	public override void OnGeorgeExit()
	{
		swing = false;
		base.OnGeorgeExit ();
	}

	public override void OnUpdate()
	{
		if (swing)
		{
			angle = maxAngle;
		}
		else
		{
			angle = Mathf.Lerp(angle,0,lerpRate*Time.deltaTime);
		}

		timer +=   Time.deltaTime;
		myTrigger.transform.rotation= Quaternion.Euler(0,0,direction*angle*Mathf.Sin(omega*timer));

		if (locked)
		{
			lockTimer += Time.deltaTime;
			if (lockTimer > lockTime)
			{
				locked = false;
				lockTimer = 0;
			}
		}
		base.OnUpdate ();
	}
}
