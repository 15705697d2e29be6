// The start: a console host that does the Unity player's part for the game. It builds MainScene
// and GameScene in code (blank placeholders for the art), takes commands on stdin and runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	static readonly string[] Archers = { "arissa", "adnan prefeb", "erica archer", "kachujin", "Ao3", "girl archer", "boy archer", "basic_bandit" };

	/// <summary>The archer controller asset: the states that ArcherControll's "Action" values lead to.</summary>
	static readonly List<AnimatorState> ArcherStates = new List<AnimatorState>
	{
		new AnimatorState { name = "Idle", value = 0 },
		new AnimatorState { name = "AimLoop", value = 1 },
		new AnimatorState { name = "Walk", value = 2 },
		new AnimatorState { name = "Shoot", value = 3, length = 0.5f, onEnter = "ThrowArrow" },
		new AnimatorState { name = "Death", value = 5, length = 2f },
	};

	static void Main()
	{
		Start();
		Console.WriteLine("MainScene is open. Commands: press, send, slider, key, click, drag, wait, show, prefs (see README.md).");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string output;
			try
			{
				output = Do(line);
			}
			catch (Exception)
			{
				output = "cannot do: " + line;
			}
			if (output.Length > 0)
				Console.WriteLine(output);
		}
	}

	/// <summary>Starts the game anew, with what a saved game holds, and runs MainScene's first frame.</summary>
	public static void Start(Action saved = null)
	{
		Engine.Reset();
		saved?.Invoke();
		Omni.isFirstTime = Omni.isMenuPress = Omni.isAdShow = false;
		Omni.PauseAdd = 0;
		ishtehaar.instanceRef = null;
		admob.Admob.fill = AudienceNetwork.InterstitialAd.fill = true;
		Heyzap.HZInterstitialAd.fill = UnityEngine.Advertisements.Advertisement.fill = false;
		Engine.AddScene("MainScene", MainScene);
		Engine.AddScene("GameScene", GameScene);
		Application.LoadLevel(0);
		Run(2 / 60f);
	}

	/// <summary>Carries out one command line and returns what it prints.</summary>
	public static string Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
		switch (w.FirstOrDefault())
		{
			case null:
				return "";
			case "show":
				return Show();
			case "prefs":
				return string.Join("\n", PlayerPrefs.values.Select(p => p.Key + " = " + p.Value));
			case "wait":
				Run(F(1));
				return "";
			case "drag":
				Touch(F(1), F(2), 0, 0, TouchPhase.Began);
				for (int i = 1, frames = int.Parse(w[5]); i <= frames; i++)
					Touch(F(1) + F(3) * i / frames, F(2) + F(4) * i / frames, F(3) / frames, F(4) / frames, TouchPhase.Moved);
				Touch(F(1) + F(3), F(2) + F(4), 0, 0, TouchPhase.Ended);
				return "";
			case "key":
				var key = Enum.Parse<KeyCode>(w[1], true);
				Engine.keysDown.Add(key);
				Engine.Frame();
				Engine.keysUp.Add(key);
				break;
			case "click":
				Engine.mouseDown[int.Parse(w[1])] = true;
				break;
			case "press" or "send" or "slider" when target == null:
				return "no active object " + w[1];
			case "press":
				target.GetComponent<Button>()?.Click();
				break;
			case "send":
				if (w.Length > 3)
					target.SendMessage(w[2], string.Join(" ", w.Skip(3)));
				else
					target.SendMessage(w[2]);
				break;
			case "slider":
				target.GetComponent<Slider>().value = F(2);
				break;
			default:
				return "unknown command: " + line;
		}
		Engine.Frame();
		return "";
	}

	static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 60) && !Engine.quit; i++)
			Engine.Frame();
	}

	static void Touch(float x, float y, float dx, float dy, TouchPhase phase)
	{
		Engine.touches.Add(new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase });
		Engine.Frame();
	}

	/// <summary>The active UI, GUI labels, enabled cameras and enemies, and the time scale.</summary>
	static string Show()
	{
		var lines = new List<string> { "level " + Application.loadedLevelName + ", time scale " + Time.timeScale };
		foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
		{
			var text = g.GetComponent<Text>();
			var button = g.GetComponent<Button>();
			var slider = g.GetComponent<Slider>();
			string root = g.transform.root.name;
			if (g.transform.parent != null && (root == "Canvas" || root == "ads") || button != null)
				lines.Add("ui " + g.name + (text != null ? " \"" + text.text + "\"" : "") + (button != null && !button.interactable ? " (locked)" : "") + (slider != null ? " " + slider.value : ""));
			if (g.GetComponent<Camera>() is Camera camera && camera.enabled)
				lines.Add("camera " + g.name);
			if (g.tag == "Player")
				lines.Add("archer " + g.name + " aim yaw " + Degrees(g.transform.localEulerAngles.y) + " pitch " + Degrees(g.transform.localEulerAngles.x));
		}
		lines.AddRange(GUI.labels.Select(l => "gui \"" + l.text + "\" alpha " + l.color.a.ToString("F2", CultureInfo.InvariantCulture)));
		var player = GameObject.FindGameObjectWithTag("Player");
		if (player != null)
			foreach (var e in GameObject.FindGameObjectsWithTag("enemy"))
			{
				Vector3 toward = e.transform.position - player.transform.position;
				lines.Add("enemy " + e.name + " " + toward.magnitude.ToString("F1", CultureInfo.InvariantCulture) + " m at yaw " + Degrees(MathF.Atan2(toward.x, toward.z) * 180 / MathF.PI));
			}
		return string.Join("\n", lines);
	}

	static string Degrees(float angle) => ((angle % 360 + 360) % 360).ToString("F0", CultureInfo.InvariantCulture);

	static GameObject Obj(string name, GameObject parent, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null)
			g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static Button Btn(GameObject parent, string name, MonoBehaviour target, string method = null, object argument = null, bool active = true)
	{
		var b = Obj(name, parent, active).AddComponent<Button>();
		b.target = target;
		b.method = method ?? name;
		b.argument = argument;
		return b;
	}

	static Text Label(GameObject parent, string name)
	{
		return Obj(name, parent).AddComponent<Text>();
	}

	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	static void MainScene()
	{
		var ads = Obj("ads", null);
		var ad = ads.AddComponent<ishtehaar>();
		ad.popUp_ = Obj("popUp_", ads, false);
		ad.nativeAd = Obj("nativeAd", ads, false);
		ad.useBanner = ad.useInterstitial = ad.useRewardedVideo = ad.useFBAN = true;

		var menuObject = Obj("Menu", null);
		var menu = menuObject.AddComponent<MainMenu>();
		var music = menuObject.AddComponent<AudioSource>();
		music.clip = Clip("music", 60);
		music.loop = true;
		menu.stopCam = Obj("stopCam", null);
		menu.stopCam.AddComponent<Camera>();
		menu.Character_Container = Obj("Character_Container", null, false);
		menu.BoyArcher = Obj("BoyArcher", menu.Character_Container);
		menu.GirlArcher = Obj("GirlArcher", menu.Character_Container);
		menu.characters_list = Archers.Select(name =>
		{
			var archer = Obj(name, null, false, "Player");
			var control = archer.AddComponent<ArcherControll>();
			control.enabled = false;
			archer.AddComponent<MouseLook>().a_Cntrl = control;
			return archer;
		}).ToArray();

		var canvas = Obj("Canvas", null);
		menu.Panel_Menu = Obj("Panel_Menu", canvas);
		foreach (var name in new[] { "Play", "Rate", "More" })
			Btn(menu.Panel_Menu, name, menu);
		menu.Sound_B_On = Btn(menu.Panel_Menu, "Sound_B_On", menu, "Set_Sound_On", null, false).gameObject;
		menu.Sound_B_Off = Btn(menu.Panel_Menu, "Sound_B_Off", menu, "Set_Sound_Off", null, false).gameObject;
		menu.Music_B_On = Btn(menu.Panel_Menu, "Music_B_On", menu, "Set_Music_On", null, false).gameObject;
		menu.Music_B_Off = Btn(menu.Panel_Menu, "Music_B_Off", menu, "Set_Music_Off", null, false).gameObject;
		menu.Panel_Exit = Obj("Panel_Exit", canvas, false);
		Btn(menu.Panel_Exit, "Yes", menu);
		Btn(menu.Panel_Exit, "No", menu);
		menu.Panel_Selection = Obj("Panel_Selection", canvas, false);
		foreach (var name in new[] { "Rotate_Left", "Rotate_Right", "S_Next" })
			Btn(menu.Panel_Selection, name, menu);
		menu.isSenstivity = Obj("Panel_Sensitivity", canvas, false);
		menu.mainSlider = Obj("Slider", menu.isSenstivity).AddComponent<Slider>();
		menu.mainSlider.value = 1;
		Btn(menu.isSenstivity, "Ok_btn", menu);
		Btn(menu.isSenstivity, "Back_btn", menu);
		menu.Panel_Mission = Obj("Panel_Mission", canvas, false);
		menu.Mission_Buttons = Enumerable.Range(0, 25).Select(i =>
		{
			var button = Btn(menu.Panel_Mission, "Mission" + i, menu, "OnBtnClick", i);
			Label(button.gameObject, "Number" + i).text = (i + 1).ToString();
			return button;
		}).ToArray();
		menu.Panel_Loading = Obj("Panel_Loading", canvas, false);
		var loading = Label(menu.Panel_Loading, "Loading");
		loading.gameObject.AddComponent<loadingAnimation>().Loading_text = "Loading";
	}

	static void GameScene()
	{
		var prefabs = Obj("Prefabs", null, false);
		var gc = Obj("Controller", null).AddComponent<GameController>();
		gc.gameObject.AddComponent<AudioSource>();
		gc.isspawnEnemy = true;
		gc.wave_increment = 5;
		gc.ArcherHitsound = Clip("ArcherHitsound", 0.3f);
		gc.ZombiehitSound = Clip("ZombiehitSound", 0.3f);
		gc.ArrowSound = Clip("ArrowSound", 0.3f);
		gc.ZombieSS = Clip("ZombieSS", 0.3f);
		gc.EnvirmentObj = Enumerable.Range(0, 4).Select(i => Obj("Environment" + i, null, false)).ToArray();

		var blood = Obj("Blood", prefabs);
		var arrow = Obj("Arrow", prefabs);
		var arrowScript = arrow.AddComponent<AutoDestroy>();
		arrowScript.line = arrow.AddComponent<TrailRenderer>();
		arrowScript.ParticalHead = Obj("ParticalHead", arrow);
		arrowScript.BloodParticle = blood;
		var zombie = Obj("Zombie", prefabs, true, "enemy");
		zombie.AddComponent<Collider>().radius = 0.6f;
		zombie.AddComponent<Rigidbody>();
		var arm = Obj("Arm", zombie, false, "Arm");
		arm.transform.localPosition = new Vector3(0, 0, 0.6f);
		var armCollider = arm.AddComponent<Collider>();
		armCollider.radius = 0.4f;
		armCollider.isTrigger = true;
		zombie.AddComponent<ZombieAI>().Arm = arm;
		gc.characters_list = Archers.Select(name => Archer(prefabs, name, arrow, blood)).ToArray();

		gc.MissionArray = new GameObject[25];
		gc.ArchersPoint_List = new GameObject[25];
		for (int i = 0; i < 25; i++)
		{
			var mission = gc.MissionArray[i] = Obj("Mission" + i, null, false);
			gc.ArchersPoint_List[i] = Obj("ArcherPoint", mission);
			gc.ArchersPoint_List[i].transform.rotation = Quaternion.Euler(0, 160, 0);
			var spawner = mission.AddComponent<EnemySpawner>();
			spawner.controller = gc;
			spawner.zombie = zombie;
			spawner.points = new[] { 160, 155, 165 }.Select(yaw =>
			{
				var point = Obj("SpawnPoint", mission).transform;
				point.position = Quaternion.Euler(0, yaw, 0) * Vector3.forward * 12;
				return point;
			}).ToArray();
		}

		var canvas = Obj("Canvas", null);
		gc.Panel_T = Obj("Panel_T", canvas, false);
		gc.target_Value = Label(gc.Panel_T, "Target");
		Btn(gc.Panel_T, "Start_Target", gc);
		gc.Panel_P = Obj("Panel_P", canvas, false);
		foreach (var name in new[] { "resume", "Restart_p", "Menu_" })
			Btn(gc.Panel_P, name, gc);
		gc.panel_GO = Obj("Panel_GO", canvas, false);
		Btn(gc.panel_GO, "Restart_GO", gc);
		Btn(gc.panel_GO, "Menu_", gc);
		gc.Panel_MC = Obj("Panel_MC", canvas, false);
		Btn(gc.Panel_MC, "Next_Mission", gc);
		Btn(gc.Panel_MC, "Menu_", gc);
		gc.Panel_GC = Obj("Panel_GC", canvas, false);
		Btn(gc.Panel_GC, "Menu_", gc);
		gc.MoveControle = Obj("MoveControle", canvas, false);
		gc.pauseObj = Btn(canvas, "Pause", gc).gameObject;
		var power = Obj("Power", canvas);
		for (int i = 1; i <= 10; i++)
			typeof(GameController).GetField("PowerImg" + i).SetValue(gc, Obj("PowerImg" + i, power));
		gc.kills = Label(canvas, "Kills");

		gc.CamBoy = Obj("CamBoy", null, false);
		gc.CamBoy.transform.position = new Vector3(2, 3, 2);
		gc.CamBoy.AddComponent<Camera>();
		gc.CamBoy.AddComponent<CamControl>();
		Obj("ArrowFollow", null, true, "ArrowFollow").AddComponent<Camera>().enabled = false;
	}

	/// <summary>An archer prefab: aim and shoot scripts, a trigger body, a camera holding the
	/// fire button and the bow, a control hint and a pinned bone.</summary>
	static GameObject Archer(GameObject prefabs, string name, GameObject arrow, GameObject blood)
	{
		var archer = Obj(name, prefabs, true, "Player");
		var control = archer.AddComponent<ArcherControll>();
		archer.AddComponent<MouseLook>().a_Cntrl = control;
		var spawn = control.spawn = archer.AddComponent<SpawnScript>();
		control.BloodParticleObj = blood;
		control.anim = archer.AddComponent<Animator>();
		control.anim.parameter = "Action";
		control.anim.states = ArcherStates;
		archer.AddComponent<Collider>().isTrigger = true;

		var cam = control.cam = Obj("Camera", archer, true, "MainCamera");
		cam.AddComponent<Camera>();
		var views = cam.AddComponent<CamControl>();
		views.aimView = new Vector3(0.2f, 0, 0.2f);
		views.walkView = cam.transform.localPosition = new Vector3(0, 1.5f, -3);
		Btn(cam, "Hit1", spawn, "Fire", null, false).gameObject.tag = "Hit1";
		spawn.arrow = arrow;
		spawn.cam = cam.transform;
		spawn.bow = Obj("Bow", cam).transform;
		spawn.bow.localPosition = new Vector3(0.1f, -0.1f, 0.5f);

		var tutorial = Obj("ControlsTutorial", archer).AddComponent<ControlsTutorial>();
		var hint = Obj("Hint", tutorial.gameObject);
		var hintCollider = hint.AddComponent<Collider>();
		hintCollider.radius = 1;
		hintCollider.isTrigger = true;
		hint.AddComponent<HintManagement>().message = "Drag on the left half to aim, then press Hit1 to shoot";
		Obj("Bone", archer).AddComponent<bone_setting_script>();
		return archer;
	}
}
