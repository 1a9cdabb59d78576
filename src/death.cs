/*
 * Chases player with a NavMeshAgent until within attackrange, then stands playing the attack
 * animation. TakeDamage lowers health, and Death, reached at zero or below, plays the death sound
 * and animation, adds scoreValue to the saved Cash and destroys the object two seconds later.
 */
using UnityEngine;
using UnityEngine.AI;

public class death : MonoBehaviour
{
	public int startingHealth = 100;
	public int currentHealth;
	public float attackrange = 5f;
	public float attackAfterTime = 5f;
	public int maxdamage = 1;
	public static int scoreValue = 100;
	bool isDead;
	public float fireRate = 0.5f;
	private NavMeshAgent agent;
	public Transform player;
	Animation anim;
	public float lastShot;
	bool damaged;
	CapsuleCollider capsuleCollider;
	AudioSource enemyAudio;
	AudioSource enemyDie;

	void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animation>();
		currentHealth = startingHealth;
		AudioSource[] sounds = GetComponents<AudioSource>();
		// The object needs at least two AudioSources: the first plays on each hit, the second on
		// death.
		enemyAudio = sounds[0];
		enemyDie = sounds[1];
		agent.speed = 3;
	}

	void Update()
	{
		if (!isDead)
		{
			if (Vector3.Distance(transform.position, player.position) >= attackrange)
			{
				agent.SetDestination(player.position);
				agent.speed = 3;
			}
			else
			{
				agent.speed = 0;

			}
			if (agent.speed > 0f)
			{
				anim.Play("walk");
			}
			else
			{
				if (Time.time > fireRate + lastShot)
				{

					lastShot = Time.time;

				}
				anim.Play("attack 1");
			}
		}
	}

	public void TakeDamage(int amount)
	{
		if (isDead)
		{
			return;
		}
		damaged = true;
		// With 100 health and 30 per hit, health goes 70, 40, 10, then -20, so the fourth hit
		// kills.
		currentHealth -= amount;
		enemyAudio.Play();
		anim.Play("hit 1");

		if (currentHealth <= 0)
		{

			Death();
		}
	}

	void Death()
	{
		if (!isDead)
		{
			isDead = true;
			enemyAudio.Stop();
			anim.Stop("attack 1");
			enemyDie.Play();
			anim.Play("death");
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + scoreValue);
			GetComponent<NavMeshAgent>().enabled = false;
			Destroy(gameObject, 2f);
		}
	}
}
