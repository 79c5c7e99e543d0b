// The host's part: builds in code the scene that the scripts expect, then plays it frame by frame
// with input read from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
	// Empties the scene, sets the clock to 0 and builds the level.
	public static void Build()
	{
		// Reset also clears coroutines and input, so Build can run again, as each test does.
		Engine.Reset();

		// The prefabs are built first, then taken out of the scene for Instantiate to copy.
		GameObject gibs = new GameObject("Gibs");
		gibs.AddComponent<ZombieGibs>();
		for (int i = 0; i < 3; i++)
		{
			GameObject piece = Child("Piece", gibs, new Vector3(i - 1, 1, 0));
			piece.AddComponent<Rigidbody>();
			Box(piece, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f));
		}

		// Layer 8 is the bit the spawner's mask selects: 1 << 8 = 256.
		GameObject zombie = new GameObject("Zombie") { tag = "zombie", layer = 8 };
		// The center offset puts the box over the object's feet, so it spans y 0 to 2.
		Box(zombie, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		zombie.AddComponent<AudioSource>();
		// The frame loop walks no disabled agent, so the zombie stays put until its agent is
		// enabled.
		zombie.AddComponent<NavMeshAgent>().enabled = false;
		zombie.AddComponent<Animator>();
		Child("Dirt", zombie, Vector3.zero).AddComponent<ParticleSystem>();
		ZombieBehavior behavior = zombie.AddComponent<ZombieBehavior>();
		behavior.unburyTime = 3f;
		behavior.digTime = 2f;
		behavior.animSpeed = 1f;
		behavior.spawnSound = new[] { Clip("groan") };
		behavior.gib = gibs;
		// The Piece and Dirt children leave the scene list too, but they stay linked to their
		// parents' transforms, so copies include them.
		Engine.objects.Clear();

		// Spans x 50 to 120 and z 35 to 110, with its top at height 0.
		Box(new GameObject("Ground"), new Vector3(85, -0.5f, 72.5f), new Vector3(70, 1, 75));

		GameObject player = new GameObject("Player");
		player.transform.position = new Vector3(75, 0, 70);
		player.AddComponent<CharacterController>();
		player.AddComponent<NavMeshAgent>();
		player.AddComponent<PlayerController>().allowNoClip = true;
		player.AddComponent<Health>();

		// At local (0, 2, 0) the camera starts at (75, 2, 70) and follows the player's position
		// and turn.
		GameObject camera = Child("Main Camera", player, new Vector3(0, 2, 0));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<Headbobber>().bobbingSpeed = 10f;

		GameObject shovel = Child("Shovel", camera, new Vector3(0.4f, -0.4f, 0.6f));
		shovel.AddComponent<Animation>();
		shovel.AddComponent<AudioSource>();
		Shovel script = shovel.AddComponent<Shovel>();
		script.stabDelay = 0.15f;
		script.swingDelay = 0.2f;
		script.swingSound = Clip("swing");
		script.hitSound = new[] { Clip("hit") };
		script.hitNothingSound = new[] { Clip("thud") };
		shovel.AddComponent<RandomSway>();

		ZombieSpawner spawner = new GameObject("Directional light").AddComponent<ZombieSpawner>();
		spawner.zombie = zombie;
		spawner.layers = new LayerMask { value = 1 << zombie.layer };

		GameObject water = new GameObject("Holy Water");
		// This is 1.5 units ahead of the camera's start and at its height, so the unturned camera
		// faces it.
		water.transform.position = new Vector3(75, 2, 71.5f);
		Box(water, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f));
		water.AddComponent<AudioSource>().clip = Clip("bells");
		water.AddComponent<HolyWater>();

		GameObject firefly = new GameObject("Firefly");
		firefly.transform.position = new Vector3(70, 3, 80);
		firefly.AddComponent<Firefly>();
	}

	static GameObject Child(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static void Box(GameObject g, Vector3 center, Vector3 size)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	// Each line is "FRAMES [KEY ...] [AXIS=VALUE ...]"; the keys and axes are held for those frames.
	static void Main()
	{
		Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			// A key named on two lines in a row is not pressed again on the second line, because
			// the previous frame already held it.
			Input.keys.Clear();
			Input.axes.Clear();
			foreach (string word in words.Skip(1))
			{
				string[] axis = word.Split('=');
				if (axis.Length == 2)
					Input.axes[axis[0].Replace('_', ' ')] = float.Parse(axis[1], CultureInfo.InvariantCulture);
				else
					Input.keys.Add(Enum.Parse<KeyCode>(word));
			}
			// A count of 0 or less plays no frame but still prints.
			for (int i = int.Parse(words[0]); i > 0; i--)
				Engine.Frame();
			// Each frame adds 1/60 s, so 60 frames move t by 1.00.
			Console.WriteLine(FormattableString.Invariant($"t={Time.time:F2} gui: {string.Join(" | ", Engine.labels)}"));
			foreach (GameObject g in Engine.objects)
				Console.WriteLine("  " + g.name + " " + g.transform.position);
		}
	}
}
