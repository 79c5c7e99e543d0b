/*
 * Each test gets a freshly built scene, because xUnit makes a new GameTests for every test and its
 * constructor calls Game.Build. The console is redirected into a StringWriter, so the "NAME plays
 * CLIP" lines can be counted as sounds. The assembly attribute turns off parallel runs because the
 * engine's scene, clock and input are static and shared. Run replaces the held keys for a batch of
 * frames, while axes stay set until a test clears them. At 60 frames a second, Run(60) is one
 * second. Spawn copies prefabs that the scene no longer lists.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene frame by frame.
public class GameTests
{
	StringWriter sounds = new StringWriter();

	public GameTests()
	{
		Game.Build();
		System.Console.SetOut(sounds);
	}

	/// <summary>
	/// Because the set is replaced on each call, a key passed to two Runs in a row is held
	/// throughout and counts as pressed only on the first frame.
	/// </summary>
	static void Run(int frames, params KeyCode[] keys)
	{
		Input.keys = keys.ToHashSet();
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	static Transform Find(string name) { return GameObject.Find(name).transform; }
	static Transform Player { get { return Find("Player"); } }
	int Played(string clip) { return sounds.ToString().Split('\n').Count(l => l.EndsWith(clip)); }

	/// <summary>
	/// The prefabs are reached through the spawner's field and the zombie's gib field. The copy
	/// lands at position, unturned, with (Clone) added to its name, and its children keep their
	/// names.
	/// </summary>
	static GameObject Spawn(Vector3 position, bool gibs = false)
	{
		GameObject zombie = GameObject.Find("Directional light").GetComponent<ZombieSpawner>().zombie;
		return (GameObject)Object.Instantiate(gibs ? zombie.GetComponent<ZombieBehavior>().gib : zombie, position, Quaternion.identity);
	}

	/// <summary>
	/// This is the velocity of the first piece, the one at local x −1.
	/// </summary>
	static Vector3 Push(GameObject gibs) { return gibs.transform.Cast<Transform>().First().rigidbody.velocity; }

	[Fact]
	public void MouseTurnsThePlayerAndPitchesTheCamera()
	{
		Input.axes["Mouse X"] = 10;
		Input.axes["Mouse Y"] = -5;
		Run(1);
		// The assertions expect two degrees per axis unit each frame, with Mouse Y working the
		// other way for pitch.
		Assert.Equal(20f, Player.eulerAngles.y, 2);
		Assert.Equal(10f, Find("Main Camera").eulerAngles.x, 2);
	}

	[Fact]
	public void PlayerWalksSprintsAndLocks()
	{
		Input.axes["Vertical"] = 1;
		Run(60);
		// One second forward moves 3 units, from z 70 to 73; with LeftShift held, it moves 6 more.
		Assert.Equal(73f, Player.position.z, 2);
		Run(60, KeyCode.LeftShift);
		Assert.Equal(79f, Player.position.z, 2);
		Player.GetComponent<PlayerController>().LockControls(true);
		Input.axes["Mouse X"] = 45;
		Run(1);
		Assert.Equal(79f, Player.position.z, 2);
		// While locked, the player no longer moves but mouse look still turns it: 45 gives 90
		// degrees.
		Assert.Equal(90f, Player.eulerAngles.y, 2);
	}

	[Fact]
	public void PauseIgnoresMovementUntilResumed()
	{
		Input.axes["Vertical"] = 1;
		Run(30, KeyCode.P);
		Assert.Contains("PAUSED", Engine.labels);
		// The pause takes hold on the first frame, before any step forward.
		Assert.Equal(70f, Player.position.z);
		Run(1, KeyCode.Escape);
		Assert.DoesNotContain("PAUSED", Engine.labels);
		Assert.True(Player.position.z > 70f);
	}

	[Fact]
	public void NoClipFliesAlongTheCameraFacing()
	{
		Input.axes["Mouse Y"] = -15;
		Run(1, KeyCode.V);
		Assert.False(Player.GetComponent<CharacterController>().enabled);
		Input.axes.Clear();
		Input.axes["Vertical"] = 1;
		Run(60);
		// Mouse Y −15 gives a pitch of 30 degrees down. Moving 15 units along that facing in one
		// second gives y = −15·sin30 = −7.5 and z = 70 + 15·cos30 ≈ 82.99.
		Assert.Equal(-7.5f, Player.position.y, 2);
		Assert.Equal(82.99f, Player.position.z, 2);
		Run(1, KeyCode.V);
		Assert.True(Player.GetComponent<CharacterController>().enabled);
	}

	[Fact]
	public void HeadBobsWithinItsAmountWhileMoving()
	{
		Input.axes["Horizontal"] = 1;
		Run(15);
		Assert.InRange(Find("Main Camera").localPosition.y, 2.1f, 2.2f);
		Input.axes.Clear();
		Run(1);
		Assert.Equal(2f, Find("Main Camera").localPosition.y);
	}

	[Fact]
	public void HealthTakesDamageRegeneratesUpTo100AndBlendsItsColour()
	{
		Run(1);
		Assert.Equal(Color.red, GUI.color);
		Player.GetComponent<Health>().Damage(50);
		Run(1);
		Assert.Contains("50", Engine.labels);
		// At 50 health the colour is halfway between red and white.
		Assert.Equal(new Color(1, 0.5f, 0.5f, 1), GUI.color);
		Run(60);
		Assert.Contains("51", Engine.labels);
		Run(3000);
		// Over 50 more seconds the label reaches 100 and goes no higher.
		Assert.Contains("100", Engine.labels);
	}

	[Fact]
	public void DrinkingTheWaterRingsTheBellsAndStartsSpawning()
	{
		string prompt = "Press E to drink Unholy Water";
		ZombieSpawner spawner = Find("Directional light").GetComponent<ZombieSpawner>();
		Run(1);
		Assert.Contains(prompt, Engine.labels);
		Input.axes["Mouse X"] = 90;
		Run(1, KeyCode.E);
		Assert.DoesNotContain(prompt, Engine.labels);
		Input.axes["Mouse X"] = -90;
		Run(1);
		// Turned away with E pressed, nothing is drunk; turning back without E leaves the rate at
		// 1.
		Assert.Equal(1f, spawner.spawnRate);
		Input.axes.Clear();
		Run(1, KeyCode.E);
		Assert.Equal(5f, spawner.spawnRate);
		// A frame without E releases it, so the next Run presses it anew.
		Run(1);
		Run(14 * 60, KeyCode.E);
		Assert.Equal(5, Played("bells"));
		Run(120);
		Assert.Equal(6, Played("bells"));
	}

	[Fact]
	public void SpawnerSpawnsClearOfItsLayersAtItsRate()
	{
		GameObject wall = new GameObject("Wall") { layer = 8 };
		wall.AddComponent<BoxCollider>().size = new Vector3(100, 2, 80);
		// The wall spans z 10 to 90 on the zombie layer, so the expected spawn z of 91 to 95 lies
		// just past it.
		wall.transform.position = new Vector3(90, 0, 50);
		Run(120);
		Find("Directional light").GetComponent<ZombieSpawner>().spawnRate = 2;
		Run(119);
		Assert.Equal(1, Played("groan"));
		Run(4);
		GameObject[] zombies = Engine.objects.Where(g => g.name == "Zombie(Clone)").ToArray();
		Assert.Equal(2, zombies.Length);
		Assert.All(zombies, z => Assert.InRange(z.transform.position.z, 91f, 95f));
	}

	[Fact]
	public void ZombieClimbsOutThenWalksToThePlayer()
	{
		GameObject zombie = Spawn(new Vector3(75, 0, 80));
		ParticleSystem dirt = zombie.transform.GetComponentInChildren<ParticleSystem>();
		Run(100);
		Assert.Equal(1, Played("groan"));
		Assert.Equal("Unbury", zombie.GetComponent<Animator>().state);
		Assert.False(dirt.isStopped);
		Run(70);
		Assert.True(dirt.isStopped);
		Assert.Equal(80f, zombie.transform.position.z);
		Run(240);
		// The agent stops 2 × 0.5 = 1 unit short of the player at z 70, so a zombie that starts 10
		// units away ends at z 71.
		Assert.Equal(71f, zombie.transform.position.z, 2);
	}

	[Fact]
	public void ZombieInReachHurtsThePlayer()
	{
		Spawn(new Vector3(75, 0, 90));
		Run(270);
		Assert.Contains("100", Engine.labels);
		Run(600);
		Assert.DoesNotContain("100", Engine.labels);
	}

	[Fact]
	public void ShovelStabsSwingsAndPushesBodies()
	{
		Animation animation = Find("Shovel").GetComponent<Animation>();
		Run(20, KeyCode.Mouse0);
		Assert.Equal("Stab", animation.playing);
		Assert.Equal(1, Played("thud"));
		Run(25, KeyCode.Mouse1);
		Assert.Equal("Swing2", animation.playing);
		Run(30, KeyCode.Mouse1);
		Assert.Equal("Swing", animation.playing);
		Assert.Equal(3, Played("swing"));
		Run(40);
		// The pieces land at x 75, 76 and 77, height 2, z 71.8, so the first is 1.8 units in front
		// of the camera at (75, 2, 70).
		GameObject gibs = Spawn(new Vector3(76, 1, 71.8f), true);
		Run(12, KeyCode.Mouse0);
		Assert.Equal(1, Played("hit"));
		Assert.True(Push(gibs).z > 0);
	}

	[Fact]
	public void OnlyAZombieThatClimbedOutIsGibbed()
	{
		GameObject zombie = Spawn(new Vector3(75, 0, 72));
		Run(20, KeyCode.Mouse0);
		// Still climbing out after 20 frames, the zombie survives the stab.
		Assert.True(zombie);
		Run(240);
		Run(20, KeyCode.Mouse0);
		Assert.False(zombie);
		Assert.True(Push(GameObject.Find("Gibs(Clone)")).z > 0);
		foreach (int swing in new[] { 1, 2 })
		{
			zombie = Spawn(new Vector3(75, 0, 60));
			Run(200);
			zombie.GetComponent<ZombieBehavior>().Damage(swing);
			// Damage 1 throws the gibs toward −x and damage 2 toward +x, in both cases at speed 5.
			Assert.Equal(swing == 1 ? -5f : 5f, Push(Engine.objects.Last(g => g.name == "Gibs(Clone)")).x, 2);
		}
	}

	[Fact]
	public void GibsAreGoneAfterTimeOut()
	{
		Spawn(Vector3.zero, true);
		Run(1790);
		Assert.NotNull(GameObject.Find("Piece"));
		Run(20);
		// The gibs' timeout falls between 1790 and 1810 frames, about 30 s, and removing the copy
		// removes its pieces too.
		Assert.Null(GameObject.Find("Piece"));
	}

	[Fact]
	public void FireflyEasesToAPointAboveTheGround()
	{
		Run(15);
		// 0.15625 is SmoothStep at t = 0.25, that is 3·0.0625 − 2·0.015625, which matches 15 of 60
		// frames into an ease from height 3 down to 1.
		Assert.Equal(3f - 2f * 0.15625f, Find("Firefly").position.y, 2);
		Run(45);
		Vector3 p = Find("Firefly").position;
		Assert.Equal(1f, p.y, 2);
		Assert.InRange(p.x, 58f, 89f);
		Assert.InRange(p.z, 40f, 105f);
	}

	[Fact]
	public void SwayStaysNearItsRestAndGoToMovesIt()
	{
		Transform shovel = Find("Shovel");
		Vector3 rest = shovel.localPosition, to = rest + new Vector3(0, 0, 5);
		for (int i = 0; i < 600; i++)
		{
			Run(1);
			Assert.InRange(Vector3.Distance(shovel.localPosition, rest), 0f, 0.3f);
		}
		shovel.GetComponent<RandomSway>().GoTo(to, 1f);
		Run(30);
		// Halfway through the one-second move, the shovel is 2 to 3 units from the target.
		Assert.InRange(Vector3.Distance(shovel.localPosition, to), 2f, 3f);
		Run(40);
		Assert.InRange(Vector3.Distance(shovel.localPosition, to), 0f, 0.3f);
	}
}
