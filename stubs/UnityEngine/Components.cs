// Stands in for the game engine's built-in components: sound, animation, navigation, particles.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	// Each sound played is written as a line "NAME plays CLIP".
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine(gameObject.name + " plays " + clip.name);
		}
	}

	// Every clip lasts clipLength seconds.
	public class Animation : Behaviour
	{
		public float clipLength = 0.5f;
		public string playing;
		float end;

		public bool isPlaying { get { return Time.time < end; } }

		public void Play(string animation)
		{
			playing = animation;
			end = Time.time + clipLength;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string state;

		public void Play(string stateName)
		{
			state = stateName;
		}
	}

	// There is no navigation mesh: SetDestination walks straight over the ground, its height
	// unchanged, and stops an agent's width short of the point, as agents keep apart.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float radius = 0.5f;
		internal Vector3? destination;

		public void Move(Vector3 offset)
		{
			transform.position += offset;
		}

		public void SetDestination(Vector3 target)
		{
			destination = target;
		}

		// Nothing here stops an agent, so there is nothing to resume.
		public void Resume()
		{
		}

		internal void Walk()
		{
			if (!enabled || destination == null)
				return;
			Vector3 to = destination.Value - transform.position;
			to.y = 0;
			transform.position += to.normalized * Mathf.Clamp(to.magnitude - 2 * radius, 0f, speed * Time.deltaTime);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isStopped;

		public void Stop()
		{
			isStopped = true;
		}
	}

	public class CharacterController : Behaviour
	{
	}
}
