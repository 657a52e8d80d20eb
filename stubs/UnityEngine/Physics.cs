// A plain stand-in of the Unity engine's physics queries. The stand-in's world is flat ground at
// y = 0 and nothing else; there is no physics simulation.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (direction.y >= 0 || origin.y < 0)
				return false;
			Vector3 unit = direction * (1 / direction.magnitude);
			float distance = origin.y / -unit.y;
			if (distance > maxDistance)
				return false;
			hitInfo.point = origin + unit * distance;
			return true;
		}
	}
}
