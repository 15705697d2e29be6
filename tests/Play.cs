using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the host's commands and looks at its scenes.</summary>
static class Play
{
	public static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Game.Do(command);
		Assert.DoesNotContain(Debug.log, line => line.StartsWith("Error"));
	}

	/// <summary>The named object, active or not.</summary>
	public static GameObject Obj(string name) => Engine.objects.Last(g => g.name == name);
	public static T Get<T>(string name) => Obj(name).GetComponent<T>();
	public static bool Shown(string name) => GameObject.Find(name) != null;
	public static int Logged(string line) => Debug.log.Count(l => l == line);
	public static GameController Controller => Get<GameController>("Controller");

	/// <summary>Picks the mission from the menu, as its button does, and waits for GameScene.</summary>
	public static void Mission(int value, int archer = 0, float sensitivity = 1, int misscomplete = 0, int count = 0)
	{
		Game.Start(() =>
		{
			PlayerPrefs.SetInt("ArcherVal", archer);
			PlayerPrefs.SetFloat("senstivityValue", sensitivity);
			PlayerPrefs.SetInt("Misscomplete", misscomplete);
			PlayerPrefs.SetInt("count", count);
		});
		Do("send Menu OnBtnClick " + value, "wait 2.1");
	}

	/// <summary>A zombie placed in front of the archer, at a distance.</summary>
	public static GameObject ZombieAhead(float distance)
	{
		var archer = GameObject.FindGameObjectWithTag("Player").transform;
		return Object.Instantiate(Obj("Zombie"), archer.position + archer.forward * distance, Quaternion.identity);
	}
}
