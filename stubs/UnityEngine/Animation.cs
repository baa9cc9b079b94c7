// Stand-in for the Unity engine, not Unity's own code: animation clips and states that play for their
// length on a clock, with layers, and an Animator that keeps its parameters. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public int layer;
		public float speed = 1;
		internal AnimationClip clip;
		internal bool playing;
		internal float start;

		internal bool IsPlaying => playing && (Time.time - start) * speed < clip.length;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;

		public bool isPlaying => states.Values.Any(s => s.IsPlaying);

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip };
		}

		// Starts the state now and stops the other states of its layer.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			foreach (AnimationState other in states.Values)
				if (other.layer == state.layer)
					other.playing = false;
			state.playing = true;
			state.start = Time.time;
			return true;
		}

		public bool IsPlaying(string name) => this[name]?.IsPlaying == true;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}
}
