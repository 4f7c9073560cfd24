// Stand-in for the pathfinding package's Seeker and AIFollow. No path search: AIFollow walks its
// object straight toward the target on the ground plane.
using UnityEngine;

public class Seeker : MonoBehaviour { }

namespace Pathfinding
{
	public class AIFollow : MonoBehaviour
	{
		public Vector3 target;
		public float speed = 10;
		bool stopped;

		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }

		/// <summary>While resumed it moves toward target and sends its speed to SetSpeed.</summary>
		void Update()
		{
			if (stopped) return;
			Vector3 to = target - transform.position;
			to.y = 0;
			float step = speed * Time.deltaTime, left = to.magnitude;
			transform.position += left <= step ? to : to * (step / left);
			SendMessage("SetSpeed", left > 0.01f && step > 0 ? speed : 0f);
		}
	}
}
