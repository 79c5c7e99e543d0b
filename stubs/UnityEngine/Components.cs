// Stands in for the game engine's built-in components: sound, animation, navigation, particles.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Each sound played is written as a line "NAME plays CLIP".
	/// </summary>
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

	/// <summary>
	/// Every clip lasts clipLength seconds.
	/// </summary>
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

	/// <summary>
	/// There is no navigation mesh: SetDestination walks straight over the ground, its height unchanged.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		internal Vector3? destination;

		public void Move(Vector3 offset)
		{
			transform.position += offset;
		}

		public void SetDestination(Vector3 target)
		{
			destination = target;
		}

		/// <summary>
		/// Nothing here stops an agent, so there is nothing to resume.
		/// </summary>
		public void Resume()
		{
		}

		internal void Walk()
		{
			if (!enabled || destination == null)
				return;
			Vector3 to = destination.Value - transform.position;
			to.y = 0;
			float step = speed * Time.deltaTime;
			transform.position += to.magnitude <= step ? to : to.normalized * step;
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
