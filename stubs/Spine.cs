// Stand-in for the Spine runtime (Spine, Spine.Unity): skeleton animations that keep the animation
// set on them and raise Complete at the end of each loop (a blank skeleton's animations each last a
// second). Nothing is drawn.
using UnityEngine;

namespace Spine
{
	public class AnimationState
	{
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
		public event CompleteDelegate Complete;
		public const float Duration = 1f;
		public string animation;
		bool loop;
		float time;
		int loopCount;

		public void SetAnimation(int trackIndex, string animationName, bool loop)
		{
			animation = animationName;
			this.loop = loop;
			time = 0;
			loopCount = 0;
		}

		internal void Update(float deltaTime)
		{
			if (animation == null || (!loop && loopCount > 0)) return;
			time += deltaTime;
			if (time < Duration) return;
			time -= Duration;
			loopCount++;
			Complete?.Invoke(this, 0, loopCount);
		}
	}

	public class Skeleton
	{
		public void SetToSetupPose() { }
	}
}

namespace Spine.Unity
{
	public class SkeletonDataAsset : Object
	{
		public void Reset() { }
		public void GetSkeletonData(bool quiet) { }
	}

	public class SkeletonAnimation : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		/// <summary>The animation the scene starts it on.</summary>
		public string AnimationName;
		public bool loop;
		public AnimationState state;
		public Skeleton skeleton;

		void Awake() => Initialize(false);

		public void Initialize(bool overwrite)
		{
			if (state != null && !overwrite) return;
			state = new AnimationState();
			skeleton = new Skeleton();
			if (AnimationName != null) state.SetAnimation(0, AnimationName, loop);
		}

		void Update() => state.Update(Time.deltaTime);
	}
}
