using UnityEngine;

/// <summary>
/// Sits in each mission root: while the controller lets enemies spawn and no wave pause holds,
/// spawns a zombie at its next point every spawnDelay seconds and counts it in total_count.
/// </summary>
public class EnemySpawner : MonoBehaviour {

	public GameController controller;
	public GameObject zombie;
	public Transform[] points;
	public float spawnDelay = 3f;

	float timer;
	int next;

	void Update()
	{
		if (!controller.isspawnEnemy || controller.wave_pause)
			return;
		timer += Time.deltaTime;
		if (timer < spawnDelay)
			return;
		timer = 0;
		Instantiate(zombie, points[next].position, points[next].rotation);
		next = (next + 1) % points.Length;
		controller.total_count++;
	}
}
