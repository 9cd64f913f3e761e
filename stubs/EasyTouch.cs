// Stand-in for the EasyTouch plug-in (HedgehogTeam.EasyTouch): a swipe to a world point raises
// On_SwipeStart, On_Swipe and On_SwipeEnd with a Gesture at that point.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
	public class Gesture
	{
		internal Vector3 point;
		public Vector3 GetTouchToWorldPoint(float z) => new Vector3(point.x, point.y, z);
	}

	public static class EasyTouch
	{
		public delegate void SwipeHandler(Gesture gesture);
		public static event SwipeHandler On_SwipeStart, On_Swipe, On_SwipeEnd;

		/// <summary>The host's swipe: the finger moves to the world point x, y.</summary>
		public static void Swipe(float x, float y)
		{
			Gesture gesture = new Gesture { point = new Vector3(x, y, 0) };
			On_SwipeStart?.Invoke(gesture);
			On_Swipe?.Invoke(gesture);
			On_SwipeEnd?.Invoke(gesture);
		}
	}
}
