using UnityEngine;

/// <summary>
/// Walks at the player, then strikes by switching its "Arm" trigger on for each swing; an arrow
/// hit stops it for good.
/// </summary>
public class ZombieAI : MonoBehaviour {

	public float speed = 1.5f;
	public float reach = 1.2f;
	public float strikeTime = 1.5f;
	public float swingTime = 0.3f;
	public GameObject Arm;

	GameObject player;
	GameController controller;
	bool arrived;
	bool dead;
	float timer;

	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		controller = GameObject.Find("Controller").GetComponent<GameController>();
	}

	void Update()
	{
		if (dead)
			return;
		transform.LookAt(player.transform);
		if (!arrived)
		{
			transform.position = Vector3.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
			if (Vector3.Distance(transform.position, player.transform.position) > reach)
				return;
			arrived = true;
			controller.ZombieSound();
		}
		// The arm is on for the last part of each swing, so each swing strikes once.
		timer += Time.deltaTime;
		if (timer >= strikeTime)
			timer = 0;
		Arm.SetActive(timer >= strikeTime - swingTime);
	}

	public void slow()
	{
		speed = speed / 3;
	}

	public void FollowEffect()
	{
		player.GetComponent<ArcherControll>().FollowEffect();
	}

	/// <summary>
	/// Called twice for each hit (by message and directly); only the first acts.
	/// </summary>
	public void ArrowHit()
	{
		if (dead)
			return;
		dead = true;
		Arm.SetActive(false);
	}
}
