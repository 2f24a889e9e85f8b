/*
 * xUnit tests that build the example's levels and step the stub engine frame by frame, checking
 * the game's scripts through the objects and fields they change. Each test begins with Load, since
 * loading clears the engine's objects and coroutines. Helpers find objects by name, press a key
 * for one 0.02 s frame, send mouse messages, and run frames until a condition holds. Assertions
 * sit on either side of the scripts' delays, so each timing is pinned to a window of a few frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: in one class, the tests run one at a time.
public class JobsTest {
	static GameManager game { get { return GameManager.current; } }

	static void Load (int level) {
		Time.timeScale = 1;
		Levels.Register();
		Application.LoadLevel(level);
		// The zero-length frame applies the pending load: Frame empties the engine's lists and
		// calls the level's builder at its end.
		Engine.Frame(0);
	}

	static T Get<T> (string name) where T : Component { return Engine.Find(name).GetComponent<T>(); }
	static bool Active (string name) { return Engine.Find(name).activeInHierarchy; }
	static int Count (string name) { return Engine.objects.Count(g => g.name == name); }
	static void Press (KeyCode key) { Engine.Frame(Engine.Step, key); }
	static void Mouse (string name, string message) { Engine.Mouse(Engine.Find(name), message); }
	static int Changed (KeyCode[] before) { return game.keys.Zip(before, (a, b) => a != b ? 1 : 0).Sum(); }

	/// <summary>
	/// Runs at most 2000 frames, which is 40 s of game time at timeScale 1. Reaching the limit
	/// fails nothing here, so later assertions must catch it.
	/// </summary>
	static void RunUntil (Func<bool> done) {
		for (int i = 0; i < 2000; i++) {
			Engine.Frame(Engine.Step);
			if (done()) return;
		}
	}

	// Before the level starts: every comet comes at height y, one each period.
	static void Comets (float y, float period) {
		var generator = Get<EnenyGenerator>("EnenyGenerator");
		generator.positions = new[] { y, y, y };
		generator.minTime = generator.maxTime = period;
	}

	static void GameOver () {
		Load(1);
		Comets(0, 0.5f);
		RunUntil(() => !game.game);
		// 2.5 s is past the roughly 2.4 s after game over by which HitsCostLivesUntilGameOver sees
		// the score text.
		Engine.Run(2.5f);
	}

	[Fact]
	public void LeverStartsTheGame () {
		Load(0);
		Time.timeScale = 0;
		Engine.Frame(Engine.Step);
		Assert.Equal(1, Time.timeScale);
		var material = Get<Renderer>("Lavanca").materials[0];
		Mouse("Lavanca", "OnMouseEnter");
		Assert.Equal("Outline", material.shader.name);
		Mouse("Lavanca", "OnMouseExit");
		Assert.Equal("Diffuse", material.shader.name);
		Mouse("Lavanca", "OnMouseDown");
		Mouse("Lavanca", "OnMouseEnter");
		Assert.Equal("Diffuse", material.shader.name);
		Assert.True(Get<Animation>("Lavanca").played && Get<Animation>("fundo").played);
		// The curtain plays between 1.9 and 2.1 s after the click, and the game level loads
		// between 4.9 and 5.1 s.
		Engine.Run(1.9f);
		Assert.False(Get<Animation>("curtina").played);
		Engine.Run(0.2f);
		Assert.True(Get<Animation>("curtina").played);
		Engine.Run(2.8f);
		Assert.Equal(0, Application.loadedLevel);
		Engine.Run(0.2f);
		Assert.Equal("cena1", Application.levels[Application.loadedLevel].name);
	}

	[Fact]
	public void MonitorTypesPagesWhileTheButtonsRest () {
		Load(0);
		var button = Get<ButtonMenuPainel>("History");
		var screen = Get<Monitor>("Monitor").matTela;
		Mouse("History", "OnMouseEnter");
		Assert.Equal(button.onHover, button.theLight.color);
		Mouse("History", "OnMouseExit");
		Assert.Equal(button.normal, button.theLight.color);
		Mouse("History", "OnMouseDown");
		Assert.Equal(button.onClick, button.theLight.color);
		Assert.Equal(Color.green, screen.color);
		Mouse("About", "OnMouseDown");
		// While History's page is being typed, a click on About leaves its light normal. Once the
		// page is done and the screen is black, the same click turns the screen green.
		Assert.Equal(button.normal, Get<Light>("About").color);
		Engine.Run(0.4f);
		Assert.Equal(button.onHover, button.theLight.color);
		Engine.Run(8);
		Assert.Equal(new[] { "A lone ship", "flies through th", "e storm" }, Get<TextController>("Monitor").lines.Select(l => l.text));
		Assert.Equal(Color.black, screen.color);
		Mouse("About", "OnMouseDown");
		Assert.Equal(Color.green, screen.color);
	}

	[Fact]
	public void ShipKeepsToTheThreeLanes () {
		Load(1);
		var ship = Engine.Find("Player").transform;
		var animator = Get<Animator>("sprite");
		Press(KeyCode.W);
		Press(KeyCode.W);
		Engine.Run(3);
		// Two W presses from the middle lane end at y 3 with upping counted only once. Three S
		// presses then count downing twice and end at -3.
		Assert.Equal(3, ship.position.y, 1);
		Assert.Equal(1, animator.parameters["upping"]);
		for (int i = 0; i < 3; i++) Press(KeyCode.S);
		Engine.Run(3);
		Assert.Equal(-3, ship.position.y, 1);
		Assert.Equal(2, animator.parameters["downing"]);
	}

	[Fact]
	public void LaserFiresOnlyWithAFullBar () {
		Load(1);
		var bar = Get<Scrollbar>("dashBar");
		Engine.Run(1.9f);
		Press(KeyCode.D);
		Assert.Equal(0, Count("laser"));
		Engine.Run(0.2f);
		Assert.Equal(Color.cyan, Get<Image>("dashBar").color);
		Press(KeyCode.D);
		var laser = Engine.Find("laser").transform;
		// The bar refills at 0.5 per second, so it becomes full between 1.9 and 2.1 s. The shot
		// starts at the cannon (ship x -6 plus 1) and moves 15 × 0.02 = 0.3 per frame, reaching
		// -4.7.
		Assert.Equal(-5, laser.position.x, 3);
		Assert.Equal(0, bar.size, 1);
		Assert.Equal(Color.white, Get<Image>("dashBar").color);
		Engine.Frame(Engine.Step);
		Assert.Equal(-4.7, laser.position.x, 3);
	}

	[Fact]
	public void PassedCometsScoreAndGo () {
		Load(1);
		Engine.Frame(Engine.Step);
		var comet = Engine.Find("comet");
		Engine.Run(1);
		// At speed 5 the comet goes from x 10 to 5 in one second. By 3.7 s it is near 10 - 18.5 =
		// -8.5, past minToPonatuationX -8, and the score reads 1.
		Assert.Equal(5, comet.transform.position.x, 1);
		Assert.NotEqual(new Vector3(), comet.transform.Find("cometa").eulerAngles);
		Engine.Run(2.7f);
		Assert.Equal("1", game.textScore.text);
		Engine.Run(2.1f);
		Assert.DoesNotContain(comet, Engine.objects);
	}

	[Fact]
	public void ShotCometScoresOneAndGoes () {
		Load(1);
		Comets(0, 2);
		Engine.Run(2.2f);
		var comet = Engine.Find("comet");
		Press(KeyCode.D);
		Engine.Run(0.3f);
		Assert.Equal(1, game.score);
		Assert.Equal(0, Count("laser"));
		Assert.False(comet.GetComponent<BoxCollider2D>().enabled);
		Assert.False(comet.transform.Find("cometa").gameObject.activeSelf);
		Assert.True(comet.transform.Find("effects").gameObject.activeSelf);
		Engine.Run(0.8f);
		Assert.DoesNotContain(comet, Engine.objects);
	}

	[Fact]
	public void HitsCostLivesUntilGameOver () {
		Load(1);
		Comets(0, 0.5f);
		RunUntil(() => game.lives < 3);
		Assert.Equal("blackHeart", game.hearts[2].sprite.name);
		Assert.True(Active("faiscas"));
		Assert.Equal(2, Get<Animator>("sprite").parameters["lives"]);
		Engine.Run(1.5f);
		Assert.Equal(2, game.lives);
		RunUntil(() => game.lives < 2);
		Assert.True(Active("fumaca"));
		RunUntil(() => !game.game);
		Assert.True(Active("explosion"));
		Assert.False(Active("mesh"));
		Engine.Frame(Engine.Step);
		Assert.True(Get<Image>("PnGameOver").enabled);
		Engine.Run(1.1f);
		Assert.True(Active("txGameOver"));
		Engine.Run(0.8f);
		Assert.True(Active("btRestart") && Active("btExit"));
		Engine.Run(0.5f);
		Assert.Equal("Score: " + game.score, Get<Text>("txScore").text);
		var keys = game.keys.ToArray();
		Press(KeyCode.W);
		Engine.Run(16);
		// After game over, a W press and 16 s of frames leave the ship in the middle lane, bring
		// no comets and change no keys.
		Assert.Equal(0, Engine.Find("Player").transform.position.y);
		Assert.Equal(0, Count("comet"));
		Assert.Equal(keys, game.keys);
	}

	[Fact]
	public void KeysChangeEvery13To15SecondsTwoFrom50 () {
		Load(1);
		Comets(3, 1);
		Engine.Run(0.9f);
		Assert.Null(game.key1.text);
		Engine.Run(0.2f);
		// The key labels appear between 0.9 and 1.1 s. The first switch comes between 12.9 and
		// 15.1 s and changes one key, raising enemysVelocity from 5 to 7 and setting maxTime to
		// 1.125.
		Assert.Equal("W S D", string.Join(" ", game.key1.text, game.key2.text, game.key3.text));
		Engine.Run(11.8f);
		var before = new[] { KeyCode.W, KeyCode.S, KeyCode.D };
		Assert.Equal(before, game.keys);
		Engine.Run(2.2f);
		Assert.Equal(1, Changed(before));
		Assert.Equal(3, game.keys.Distinct().Count());
		Assert.Equal(game.keys, new[] { Player.current.up, Player.current.down, Player.current.dash });
		Assert.Equal(((char)game.keys[0]).ToString().ToUpper(), game.key1.text);
		Assert.Equal(7, game.enemysVelocity);
		Assert.Equal(1.125f, EnenyGenerator.current.maxTime);
		before = game.keys.ToArray();
		game.score = 50;
		game.SwitchKey();
		// With a score of 50, a switch changes two keys and sets speed 8 and maxTime 1.
		Assert.Equal(2, Changed(before));
		Assert.Equal(3, game.keys.Distinct().Count());
		Assert.Equal(8, game.enemysVelocity);
		Assert.Equal(1, EnenyGenerator.current.maxTime);
	}

	[Fact]
	public void SpacePausesTimeAndKeys () {
		Load(1);
		Engine.Run(1);
		var comet = Engine.Find("comet").transform;
		var comets = Count("comet");
		Press(KeyCode.Space);
		Assert.True(Active("pause"));
		var x = comet.position.x;
		Press(KeyCode.W);
		Engine.Run(3);
		// While paused, comets stay put and none are added, and the W pressed during the pause is
		// lost. After unpausing, comets move again while the ship stays at y 0.
		Assert.Equal(x, comet.position.x);
		Assert.Equal(comets, Count("comet"));
		Press(KeyCode.Space);
		Assert.False(Active("pause"));
		Engine.Run(0.2f);
		Assert.True(comet.position.x < x);
		Assert.Equal(0, Engine.Find("Player").transform.position.y);
	}

	[Fact]
	public void RestartOrLeaveAfterGameOver () {
		GameOver();
		// btExit loads the menu one frame later. btRestart reloads the game level with a new
		// GameManager, three lives and no score.
		Mouse("btExit", "OnMouseDown");
		Engine.Frame(Engine.Step);
		Assert.Equal(0, Application.loadedLevel);
		GameOver();
		var old = game;
		Mouse("btRestart", "OnMouseDown");
		Engine.Run(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(old, game);
		Assert.True(game.game && game.lives == 3 && game.score == 0);
	}
}
