/*
 * Plays missions through Play.Mission and checks setup, aiming, shooting, arrow hits, zombie
 * waves, the archer's power and mission completion. Play.Mission takes a mission index plus
 * optional archer, sensitivity and saved progress. Time stays frozen until Start_Target, and
 * Play.Do steps the scripted input and time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests
{
	/// <summary>
	/// Counts the arrow clones still in the scene, so an arrow that has been removed drops out of
	/// the count.
	/// </summary>
	static int Arrows => Engine.objects.Count(g => g.name == "Arrow(Clone)");

	[Fact]
	public void MissionSetupPlacesTheChosenArcherAndFreezesTimeUntilStart()
	{
		// Archer 2 is erica archer; mission 9 uses Environment3 and a kill target of 8, and puts
		// the archer under Mission9 at its entry in ArchersPoint_List.
		Play.Mission(9, archer: 2);
		Assert.True(Play.Shown("Environment3") && Play.Shown("Mission9"));
		Assert.False(Play.Shown("Environment0") || Play.Shown("Mission0"));
		var archer = GameObject.Find("erica archer").transform;
		Assert.Equal("Mission9", archer.parent.name);
		Assert.Equal(Play.Controller.ArchersPoint_List[9].transform.position, archer.position);
		Assert.True(Play.Shown("Panel_T"));
		Assert.Equal("8", Play.Get<Text>("Target").text);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Play.Shown("MoveControle") || Play.Shown("Hit1"));
		Play.Do("press Start_Target");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Shown("MoveControle") && Play.Shown("Hit1") && !Play.Shown("Panel_T"));
	}

	[Fact]
	public void KillTargetAndEnvironmentFollowTheMissionGroups()
	{
		// Each tuple is the mission, its kill target text and its environment: mission 2 is in
		// environment 1, and missions 16 and 20 are in environment 0 with targets 15 and 30.
		foreach (var (mission, target, environment) in new[] { (8, "5", 2), (2, "5", 1), (16, "15", 0), (20, "30", 0) })
		{
			Play.Mission(mission);
			Assert.Equal(target, Play.Get<Text>("Target").text);
			Assert.True(Play.Shown("Environment" + environment));
		}
	}

	[Fact]
	public void DragOnTheLeftHalfTurnsTheArcherWithinTheMissionLimits()
	{
		Play.Mission(0, sensitivity: 2);
		Play.Do("press Start_Target", "wait 0.1");
		var archer = GameObject.Find("arissa");
		var camera = Play.Get<CamControl>("Camera");
		Assert.Equal(camera.aimView, camera.transform.localPosition);
		// A small drag turns the archer to yaw 160, and the large drags that follow stop at the
		// limits of yaw 100 to 220 and pitch −20 to 30; −20 reads as 340 because Euler angles come
		// back in 0 to 360.
		Play.Do("drag 300 400 30 0 10");
		Assert.Equal(160, archer.transform.localEulerAngles.y, 1);
		Play.Do("drag 300 400 -500 300 10");
		Assert.Equal(100, archer.transform.localEulerAngles.y, 1);
		Assert.Equal(340, archer.transform.localEulerAngles.x, 1);
		Play.Do("drag 300 400 500 -300 10");
		Assert.Equal(220, archer.transform.localEulerAngles.y, 1);
		Assert.Equal(30, archer.transform.localEulerAngles.x, 1);
		Play.Do("drag 900 400 -200 0 10");
		Assert.Equal(220, archer.transform.localEulerAngles.y, 1);

		archer.GetComponent<ArcherControll>().walking = true;
		Play.Do("wait 0.1");
		Assert.Equal(camera.walkView, camera.transform.localPosition);
		Assert.True(archer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Walk"));
	}

	[Fact]
	public void FireWhileAimingShootsOneArrowAlongTheAimWithItsSound()
	{
		Play.Mission(0);
		Play.Do("press Start_Target", "wait 0.1", "press Hit1", "wait 0.1");
		var archer = GameObject.Find("arissa");
		Assert.True(archer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Shoot"));
		Assert.Equal(1, Arrows);
		Assert.Equal(1, Play.Logged("play ArrowSound"));
		var arrow = Play.Obj("Arrow(Clone)").transform;
		Assert.True(Vector3.Distance(archer.transform.forward, arrow.forward) < 0.01f);
		// A press 0.1 s after the shot fires nothing within 0.6 s, but a press 0.7 s after the
		// shot fires the second arrow.
		Play.Do("press Hit1", "wait 0.6");
		Assert.Equal(1, Arrows);
		Play.Do("press Hit1", "wait 0.1");
		Assert.Equal(2, Arrows);
	}

	[Fact]
	public void ArrowHitsKillNearAndFarZombiesOnceAndMissesAreRemoved()
	{
		Play.Mission(0);
		var controller = Play.Controller;
		Play.Do("press Start_Target", "wait 3.1");
		// A zombie is present after 3.1 s, and spawning is turned off so that later targets come
		// only from the test.
		controller.isspawnEnemy = false;
		var far = GameObject.FindGameObjectWithTag("enemy");
		// A shot at this zombie runs in slow motion at timeScale 0.8 through the follow camera;
		// the hit counts after 2.5 s with the arrow parented to the zombie, and normal play
		// returns 2.6 s later.
		Play.Do("press Hit1", "wait 0.1");
		Assert.Equal(0.8f, Time.timeScale);
		Assert.True(Play.Get<Camera>("ArrowFollow").enabled && !Play.Get<Camera>("Camera").enabled);
		Assert.False(Play.Shown("Hit1"));
		Assert.Equal(0, controller.hitCount);
		Play.Do("wait 2.5");
		Assert.Equal(1, controller.hitCount);
		Assert.Equal(far.transform, Play.Obj("Arrow(Clone)").transform.parent);
		Play.Do("wait 2.6");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Shown("Hit1") && Play.Get<Camera>("Camera").enabled);

		// The zombie 3 units ahead is hit at once with no slow motion and tagged dead, and a
		// second arrow into it adds force but no hit.
		var near = Play.ZombieAhead(3);
		Play.Do("wait 0.1", "press Hit1", "wait 0.1");
		Assert.Equal(2, controller.hitCount);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("dead", near.tag);
		float push = near.GetComponent<Rigidbody>().force.magnitude;
		Play.Do("wait 0.6", "press Hit1", "wait 0.5");
		Assert.Equal(2, controller.hitCount);
		Assert.True(near.GetComponent<Rigidbody>().force.magnitude > push);
		Assert.True(Vector3.Distance(Play.Obj("Blood(Clone)").transform.position + Vector3.up, near.transform.position) < 1);

		Play.Do("drag 300 400 0 0 2", "wait 0.6", "press Hit1", "wait 0.1");
		// The missed arrow has no parent and is removed between 7.8 and 8 seconds.
		var miss = Engine.objects.Last(g => g.name == "Arrow(Clone)");
		Assert.Null(miss.transform.parent);
		Play.Do("wait 7.8");
		Assert.True(miss);
		Play.Do("wait 0.2");
		Assert.False(miss);
	}

	[Fact]
	public void ZombiesSpawnInWavesAndStopAfterTargetPlusFive()
	{
		Play.Mission(0);
		var controller = Play.Controller;
		Play.Get<EnemySpawner>("Mission0").spawnDelay = 0.5f;
		Play.Do("wait 1");
		Assert.Equal(0, controller.total_count);
		// With spawnDelay 0.5, the 3.2 s after the start give 6 zombies and a wave pause; the wait
		// before the start spawns none because timeScale is 0.
		Play.Do("press Start_Target", "wait 3.2");
		Assert.Equal(6, controller.total_count);
		Assert.True(controller.wave_pause);
		Play.Do("wait 1");
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("enemy").Length);
		foreach (var zombie in GameObject.FindGameObjectsWithTag("enemy"))
			Object.Destroy(zombie);
		// With the wave cleared, the pause still holds after 3.9 s and has ended by 4.6 s, and
		// spawning stops at 10, which is mission 0's target of 5 plus 5.
		Play.Do("wait 3.9");
		Assert.True(controller.wave_pause);
		Play.Do("wait 0.7");
		Assert.Equal(7, controller.total_count);
		Play.Do("wait 2");
		Assert.Equal(10, controller.total_count);
		Assert.False(controller.isspawnEnemy);
		Play.Do("wait 2");
		Assert.Equal(10, controller.total_count);
	}

	[Fact]
	public void TwentyStrikesEndTheGameWithBloodDeathAndCamBoy()
	{
		Play.Mission(0);
		Play.Controller.isspawnEnemy = false;
		Play.Do("press Start_Target", "wait 0.1");
		var archer = GameObject.Find("arissa");
		var control = archer.GetComponent<ArcherControll>();
		// One zombie strike leaves power at 19 after 1.3 s and at 18 after another 1.5 s;
		// PowerImg10 stays shown at 19 and goes at 18.
		Play.ZombieAhead(1.2f);
		Play.Do("wait 1.3");
		Assert.Equal(19, control.playerPower);
		Assert.Equal(1, Play.Logged("play ZombieSS"));
		Assert.True(Play.Shown("PowerImg10"));
		Play.Do("wait 1.5");
		Assert.Equal(18, control.playerPower);
		Assert.False(Play.Shown("PowerImg10"));
		Assert.True(Play.Shown("PowerImg9"));
		// Four zombies striking for 7.5 s bring power to 0, with blood and the Death state; 1.3 s
		// later CamBoy faces the archer, the game-over panel shows and time is frozen.
		for (int i = 0; i < 3; i++)
			Play.ZombieAhead(1.2f);
		Play.Do("wait 7.5");
		Assert.Equal(0, control.playerPower);
		Assert.True(Play.Shown("Blood(Clone)"));
		Assert.True(archer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Death"));
		Play.Do("wait 1.3");
		var camBoy = GameObject.Find("CamBoy").transform;
		Assert.True(Vector3.Distance(camBoy.forward, (archer.transform.position - camBoy.position).normalized) < 0.01f);
		Assert.True(Play.Shown("Panel_GO") && !Play.Shown("PowerImg1"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void ReachingTheTargetCompletesTheMissionAndAdvancesOnlyTheFurthest()
	{
		Play.Mission(0);
		Play.Do("press Start_Target", "send Controller countEnemeyDie", "send Controller countEnemeyDie", "send Controller countEnemeyDie",
			"send Controller countEnemeyDie", "send Controller countEnemeyDie", "wait 1");
		Assert.True(Play.Shown("Panel_MC"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Misscomplete"));
		Play.Do("press Next_Mission", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Value"));
		Assert.True(Play.Shown("Mission1") && Play.Shown("Panel_T"));

		// Replaying mission 0 with Misscomplete already 1 must not raise it, since only completing
		// the furthest mission advances it.
		Play.Mission(0, misscomplete: 1);
		Play.Do("press Start_Target");
		for (int i = 0; i < 5; i++)
			Play.Do("send Controller countEnemeyDie");
		Play.Do("wait 1");
		Assert.True(Play.Shown("Panel_MC"));
		Assert.Equal(1, PlayerPrefs.GetInt("Misscomplete"));

		// Mission 24, the last one, shows Panel_GC instead of Panel_MC after its 30 kills.
		Play.Mission(24, misscomplete: 24);
		Play.Do("press Start_Target");
		for (int i = 0; i < 30; i++)
			Play.Do("send Controller countEnemeyDie");
		Play.Do("wait 1");
		Assert.True(Play.Shown("Panel_GC") && !Play.Shown("Panel_MC"));
	}
}
