// Stand-in for the A* Pathfinding Project 3.x: the AIPath mover and AstarPath that the scripts call,
// and the type names that src/Pathfinding and src/AstarEnums.cs refer to. There is no graph: the
// way to the target is always the straight line on the horizontal plane.
using UnityEngine;

public class AIPath : MonoBehaviour {
	public Transform target;
	public bool canSearch = true;
	public bool canMove = true;
	public float speed = 3;
	public float endReachedDistance = 0.2f;
	public float pickNextWaypointDist = 2;

	public bool TargetReached {
		get { return target != null && Flat ().magnitude <= endReachedDistance; }
	}

	// The path is the straight line to target, read afresh each Update: nothing to search.
	public void SearchPath () {
	}

	// As the package does, the step goes through the object's CharacterController when it has one
	// (SimpleMove: stopped by solid colliders, sends OnControllerColliderHit; a disabled controller
	// does not move), else the transform is moved.
	public void Update () {
		if (!canMove || target == null || TargetReached) return;
		Vector3 d = Flat ();
		transform.rotation = Quaternion.LookRotation (d);
		Vector3 v = d.normalized * (Time.deltaTime > 0 ? Mathf.Min (speed, d.magnitude / Time.deltaTime) : speed);
		CharacterController controller = GetComponent<CharacterController> ();
		if (controller != null) controller.SimpleMove (v);
		else transform.position += v * Time.deltaTime;
	}

	Vector3 Flat () {
		Vector3 d = target.position - transform.position;
		d.y = 0;
		return d;
	}
}

public class AstarPath {
	public static readonly AstarPath active = new AstarPath ();

	// No graph to rebuild.
	public void Scan () {
	}
}

namespace Pathfinding {
	public class GraphNode {}
	public struct Int3 {}
	public class Path {}
	public class NavGraph {}
	public struct Progress {}
	public class GraphUpdateObject {}
	public struct GraphHitInfo {}
}
