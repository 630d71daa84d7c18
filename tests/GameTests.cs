/*
 * Tests drive the example scene through Play.Command and the stub engine, checking the printed
 * screen, sprite positions and the quit flag. xUnit builds a new GameTests for each test, so the
 * constructor clears the scene and loads level 0 every time. Time.time and Application.quit are
 * static and are not reset between tests.
 */
using System.Linq;
using System.Numerics;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests {
	const string Wasd = "steer with WASD or the arrow keys\n";

	public GameTests() {
		Application.load = Scene;
		Application.LoadLevel(0);
	}

	static GameObject[] Sprites() => GameObject.FindGameObjectsWithTag("s");

	[Fact]
	public void Start() {
		Assert.Equal(Wasd + "click your sprite\nexponent: 2", Command("wait 2.9"));
		Assert.Matches(Wasd + "player at .+ red\ndecoy at .+ white$", Command("wait 0.2"));
	}

	[Fact]
	public void Steer() {
		Command("wait 4");
		var player = Sprites()[0].GetComponent<Player>();
		var t = player.gameObject.transform;
		Assert.NotEqual(Vector3.Zero, t.position);
		Assert.NotEqual(Vector3.Zero, t.eulerAngles);
		(player.forceRange, player.ambientForce, t.position) = (0, Vector3.Zero, Vector3.Zero);
		// Holds horizontal at 1 for 0.75 × 64 = 48 frames, which is the 14 + 34 split named below.
		Command("steer 1 0 0.75");
		// 14 frames eased by Lerp, then 34 at maxSpeed
		Assert.Equal(8.3346f, t.position.X, 3);
	}

	[Fact]
	public void DecoysWander() {
		var ai = Camera.main.GetComponent<GameManager>().players[1].GetComponent<AI>();
		(ai.maxVelocity, ai.maxChangeRate) = (0.01f, 1);
		Command("wait 4");
		var t = Sprites()[1].transform;
		// 258 samples give 257 steps and 256 step pairs, which is four seconds at 64 frames a
		// second, so four changes of step are expected.
		var x = new Vector3[258];
		for (int i = 0; i < 258; i++, Engine.Frame()) x[i] = t.position;
		var steps = x.Zip(x.Skip(1), (a, b) => b - a).ToArray();
		// The 0.0101 bound leaves a small margin over the 0.01 set above.
		Assert.True(steps.All(s => float.Abs(s.X) < 0.0101f && float.Abs(s.Y) < 0.0101f));
		// once a second, every 64 frames
		Assert.Equal(4, steps.Zip(steps.Skip(1)).Count(p => Vector3.Distance(p.First, p.Second) > 1e-4f));
	}

	[Fact]
	public void Wrap() {
		Command("wait 3.1");
		// X = 11 lies past the |x| ≤ 10 box, so the next Frame sends OnBecameInvisible, and each
		// sprite should land near -11.
		foreach (var g in Sprites()) g.transform.position = new(11, 0, 0);
		Engine.Frame();
		Assert.All(Sprites(), g => Assert.InRange(g.transform.position.X, -11.3f, -10.7f));
	}

	[Fact]
	public void NextLevel() {
		Command("wait 3.1");
		Assert.Equal(Wasd + "exponent: 4", Command("click 1"));
		// The pattern is anchored at "player", so no text line may remain and exactly three decoy
		// lines must follow.
		Assert.Matches("^player .+(\ndecoy .+){3}$", Command("wait 3.1"));
	}

	[Fact]
	public void GameOver() {
		Command("wait 3.1");
		Assert.Equal(Wasd + "game over", Command("click 2"));
		Assert.EndsWith("exponent: 2", Command("wait 2"));
	}

	[Fact]
	public void Quit() {
		Command("escape");
		Assert.True(Application.quit);
	}
}
