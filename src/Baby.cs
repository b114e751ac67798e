/*
 * Drives a pathfinding enemy each frame from its distance to the camera's parent and from the
 * Candle under the camera. It picks one of four actions (stand, walk, run or explode), then a
 * switch applies AIPath movement, Animator parameters and a shared explode timer. Contact within
 * 0.5 damages Health, and both exploding and lingering far away destroy the object and decrement
 * Spawner.babyIndex.
 */
using UnityEngine;

public class Baby : MonoBehaviour {

	public int babyAction;
	protected Animator anim;
	protected float dist;
	public float timer;
	/// <summary>
	/// Contact damage applied on every frame of contact; Start raises it to 100 when the stored
	/// Level is 9.
	/// </summary>
	protected int hitDamage = 25;
	public AudioClip babyScream;
	public AudioClip babyCharge;
	public AudioClip babyExplode;
	protected bool playOnce;
	public float explodeTimer;
	public GameObject bloodExplode;

	void Start ()
	{
		anim = GetComponent<Animator>();

		if (PlayerPrefs.GetInt("Level") == 9)
		{
			hitDamage = 100;
		}
	}
	void Update ()
	{
		dist = Vector3.Distance(transform.position, Camera.main.transform.parent.transform.position); // distance between player and baby

		// The pitch follows the explode timer, so it climbs from 1 toward 2 as an explosion
		// charges and sinks again as the timer decays.
		GetComponent<AudioSource>().pitch = 1 + explodeTimer;

		// 0 to 1 == stand there	//	when the candle is off and player is close
		if (dist <= 1 && !Camera.main.transform.GetComponentInParent<Health>().dead && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight)
		{
			babyAction = 0;
			transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
		}
		// normal // when the player is further away
		else if (dist > 1 && !Camera.main.transform.GetComponentInParent<Health>().dead)
		{
			transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = true;
			if (!Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight) // if candle is off
			{
				babyAction = 1;
				// Clearing playOnce re-arms the scream, so it plays again the next time the candle
				// is lit within distance 2.
				playOnce = false;
			}
			// speed up // when the candle is on
			else
			{
				if (dist < 2)
				{
					if (!playOnce)
					{
						AudioSource.PlayClipAtPoint(babyScream, transform.position);
					}
					playOnce = true;
					babyAction = 2;
				}
				else
				{
					babyAction = 2;
				}
			}
		}

		// Attack runs on every frame the baby stays within 0.5, not just once, and the Burning
		// particles are restarted each time.
		if (dist <= 0.5f && !Camera.main.transform.GetComponentInParent<Health>().dead) // hit the player when close
		{
			Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
			Camera.main.transform.parent.FindChild("Burning").GetComponent<ParticleSystem>().Play();
		}
		// explode // when close and candle is on
		if (dist <= 1 && !Camera.main.transform.GetComponentInParent<Health>().dead && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight)
		{
			babyAction = 3;
			transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
		}

		switch (babyAction)
		{
		case 0: // stand
			GetComponent<AIPath>().canMove = false;
			GetComponent<AIPath>().speed = 0;

			anim.SetBool("Exploding", false);
			anim.SetFloat("Speed", 0);

			if (explodeTimer > 0)
			{
				// Decays at 0.1 per second, so a charge of 0.6 drains in about 6 seconds while the
				// baby is not exploding.
				explodeTimer -= 0.1f * Time.deltaTime;
			}
			break;
		case 1: // normal
			GetComponent<AIPath>().canMove = true;
			GetComponent<AIPath>().speed = 0.15f;

			anim.SetBool("Exploding", false);
			anim.SetFloat("Speed", 1.1f);

			if (explodeTimer > 0)
			{
				explodeTimer -= 0.1f * Time.deltaTime;
			}
			break;
		case 2: // run
			GetComponent<AIPath>().canMove = true;
			GetComponent<AIPath>().speed = 0.75f;

			anim.SetBool("Exploding", false);
			anim.SetFloat("Speed", 2.1f);

			if (explodeTimer > 0)
			{
				explodeTimer -= 0.1f * Time.deltaTime;
			}
			break;
		case 3: // Explode
			GetComponent<AIPath>().speed = 0f;

			anim.SetBool("Exploding", true);

			// At 0.3 per second a full charge from 0 takes about 3.3 seconds, and leaving the
			// range keeps any partial charge, which then decays.
			if (explodeTimer < 1)
			{
				explodeTimer += 0.3f * Time.deltaTime;
			}

			if (explodeTimer >= 1 && dist <= 1)
			{
				AudioSource.PlayClipAtPoint(babyExplode, transform.position);
				GameObject explode = Instantiate(bloodExplode, transform.position, transform.rotation) as GameObject;
				Destroy(explode,5);
				// Explosion damage is 75, or 100 when the stored Level is 9, and babyIndex is
				// decremented just as in the far-away removal below.
				if (PlayerPrefs.GetInt("Level") != 9)
				{
					Camera.main.transform.GetComponentInParent<Health>().Attack(75);
				}
				else
				{
					Camera.main.transform.GetComponentInParent<Health>().Attack(100);
				}
				GameObject.Find("Spawner").GetComponent<Spawner>().babyIndex -= 1;
				Destroy(transform.gameObject);
			}
			break;
		}

		// destroy if too far away
		if (dist > 20)
		{
			// The timer grows only while the baby is farther than 20 and is not reset when it
			// comes closer, so 30 seconds spent far away in total, not necessarily at once, remove
			// it.
			timer += 1 * Time.deltaTime;
		}
		if (timer > 30)
		{
			timer = 0;
			GameObject.Find("Spawner").GetComponent<Spawner>().babyIndex -= 1;
			Destroy(transform.gameObject);
		}
	}
}
