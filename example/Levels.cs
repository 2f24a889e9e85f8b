/*
 * Sets up both levels in code. Register stores a builder for each name in Application.levels, and
 * the engine runs the chosen builder at the end of the frame that loads it. Each builder creates
 * objects with Make, attaches the game's components and fills their public fields, placing every
 * piece at fixed coordinates. Menu pieces answer the mouse through box colliders, and game pieces
 * meet through 2D colliders. The laser and the comet are taken out of the level with
 * Engine.Prefab, so they serve only as templates that the scripts copy with Instantiate.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds the levels "menu" and "cena1" from the game's scripts, with blank art and sound.
public static class Levels {
	public static void Register () {
		// Index 0 must be the menu and 1 the game: the host and the tests load by these indices,
		// and LoadLevel by name searches these names.
		Application.levels = new (string, Action)[] { ("menu", Menu), ("cena1", Game) };
	}

	/// <summary>
	/// Places the object at local (x, y) under parent, or at the root when parent is null, and sets
	/// its own active flag. The GameObject constructor has already added it to Engine.objects.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, bool active = true) {
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y);
		g.SetActive(active);
		return g;
	}

	static void Menu () {
		var menu = Make("MenuManager");
		var manager = menu.AddComponent<MenuManager>();
		menu.AddComponent<Animator>();
		manager.fundo = Make("fundo", menu).AddComponent<Animation>();
		manager.curtina = Make("curtina", menu).AddComponent<Animation>();

		var lever = Make("Lavanca", null, 4);
		lever.AddComponent<Lavanca>().shaderOutline = new Shader { name = "Outline" };
		lever.AddComponent<BoxCollider>();
		lever.AddComponent<Renderer>().materials = new[] { new Material { shader = Shader.Find("Diffuse") } };
		lever.AddComponent<Animation>();

		var screen = Make("Monitor", null, 0, 2);
		var monitor = screen.AddComponent<Monitor>();
		monitor.matTela = new Material();
		// '%' splits a page into lines, and a line longer than charForLine letters runs on to the
		// next TextMesh. The tests read the second page as 'A lone ship', 'flies through th', 'e
		// storm'.
		monitor.history = new[] { "Comets cross%the sky", "A lone ship%flies through the storm" };
		monitor.about = new[] { "W and S: lanes%D: the laser", "Mind the keys:%they change" };
		var writer = screen.AddComponent<TextController>();
		writer.lines = Enumerable.Range(0, 3).Select(i => Make("line" + i, screen, 0, -i).AddComponent<TextMesh>()).ToArray();
		writer.clips = new[] { new AudioClip { length = 0.05f } };
		writer.charForLine = 16;
		writer.minTime = 0.02f;
		writer.maxTime = 0.05f;
		screen.AddComponent<AudioSource>();

		var buttons = Make("Buttons", null, -4);
		buttons.AddComponent<ButtonsEnabler>();
		MenuButton(buttons, "History", 1);
		MenuButton(buttons, "About", 2);
	}

	/// <summary>
	/// The type number also sets the height below Buttons: History at -1 and About at -2. The
	/// BoxCollider is needed because Engine.Mouse sends hover and click messages only to objects
	/// with an enabled one.
	/// </summary>
	static void MenuButton (GameObject buttons, string name, int type) {
		var g = Make(name, buttons, 0, -type);
		var button = g.AddComponent<ButtonMenuPainel>();
		button.type = type;
		button.normal = Color.white;
		button.onHover = new Color(1, 1, 0);
		button.onClick = Color.green;
		button.theLight = g.AddComponent<Light>();
		button.theLight.color = button.normal;
		g.AddComponent<BoxCollider>();
		g.AddComponent<AudioSource>().clip = new AudioClip { length = 0.3f };
	}

	static void Game () {
		var ship = Make("Player", null, -6);
		ship.tag = "Player";
		var player = ship.AddComponent<Player>();
		var lanes = ship.AddComponent<PlayerPositionControler>();
		ship.AddComponent<BoxCollider2D>();
		ship.AddComponent<AudioSource>();
		Make("sprite", ship).AddComponent<Animator>();
		player.cannon = Make("cannon", ship, 1).transform;
		player.explosion = Make("explosion", ship, 0, 0, false);
		var mesh = Make("mesh", ship).AddComponent<MeshRenderer>();
		player.up = KeyCode.W;
		player.down = KeyCode.S;
		player.dash = KeyCode.D;
		var bar = Make("dashBar", null, -6, -5);
		player.dashBar = bar.AddComponent<Scrollbar>();
		bar.AddComponent<Image>();
		player.dashPowerRechargeVelocity = 0.5f;
		player.bullletVelocity = 15;
		var laser = Make("laser");
		laser.tag = "Bullet";
		laser.AddComponent<Bullet>();
		laser.AddComponent<BoxCollider2D>();
		// After Prefab the laser is no longer in Engine.objects, so only the copies made on firing
		// fly, and the tests count objects named laser to see shots.
		player.laserPrefab = Engine.Prefab(laser);
		// Lane markers at y -3, 0 and 3; the tests expect the ship to stop on these heights.
		lanes.references = new[] { -3, 0, 3 }.Select(y => Make("lane", null, -6, y).transform).ToArray();
		lanes.velocity = new[] { 2f, 3f, 4f };

		var game = Make("GameManager");
		var manager = game.AddComponent<GameManager>();
		var dificult = game.AddComponent<DificultManager>();
		dificult.vel1 = manager.enemysVelocity = 5;
		dificult.vel2 = 8;
		manager.minToPonatuationX = -8;
		manager.KeysOnScream = Make("KeysOnScream", game, 0, 4);
		manager.key1 = Make("key1", manager.KeysOnScream, -1).AddComponent<Text>();
		manager.key2 = Make("key2", manager.KeysOnScream).AddComponent<Text>();
		manager.key3 = Make("key3", manager.KeysOnScream, 1).AddComponent<Text>();
		manager.hearts = Enumerable.Range(0, 3).Select(i => Make("heart" + i, game, i - 8, 5).AddComponent<Image>()).ToArray();
		manager.blackHeart = new Sprite { name = "blackHeart" };
		manager.meshPlayer = mesh;
		manager.textScore = Make("score", game, 8, 5).AddComponent<Text>();
		manager.pauseLabel = Make("pause", game, 0, 0, false);
		manager.faiscas = Make("faiscas", ship, 0, 0, false);
		manager.fumaca = Make("fumaca", ship, 0, 0, false);
		manager.countKeysSwitching = 1;

		var generator = Make("EnenyGenerator").AddComponent<EnenyGenerator>();
		var comet = Make("comet", null, 10);
		var enemy = comet.AddComponent<Enemy>();
		comet.AddComponent<BoxCollider2D>();
		comet.AddComponent<AudioSource>();
		enemy.cometa = Make("cometa", comet).transform;
		enemy.effects = Make("effects", comet, 0, 0, false);
		generator.enemyPrefabs = new[] { Engine.Prefab(comet) };
		generator.positions = new[] { -3f, 0f, 3f };
		generator.minTime = 1;
		generator.maxTime = 2;

		var panel = Make("PnGameOver");
		var gameOver = panel.AddComponent<PnGameOverController>();
		panel.AddComponent<Image>().enabled = false;
		gameOver.txGameOver = Make("txGameOver", panel, 0, 1, false);
		gameOver.btRestart = PanelButton(panel, "btRestart", -2, gameOver.OnCLick_Restart);
		gameOver.btExit = PanelButton(panel, "btExit", 2, gameOver.OnClick_Exit);
		gameOver.txScore = Make("txScore", panel, 0, -2, false);
		gameOver.txScore.AddComponent<Text>();
	}

	/// <summary>
	/// The button starts inactive at y -1. Engine.Mouse calls onClick on a click without needing a
	/// collider, as long as the button is active in the hierarchy.
	/// </summary>
	static GameObject PanelButton (GameObject panel, string name, float x, Action onClick) {
		var g = Make(name, panel, x, -1, false);
		g.AddComponent<Button>().onClick = onClick;
		return g;
	}
}
