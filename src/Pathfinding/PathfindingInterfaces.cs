/*
 * Contracts that graphs and path modifiers implement, plus supporting enums and node callbacks. A
 * graph takes on each capability separately: building funnel corridors and portals, walking
 * navmesh nodes, line casting against the graph, or updating an area and reporting which threading
 * mode that update allows. A path modifier has a settable priority and states which kinds of path
 * data it takes as input and gives as output.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding {

	public enum ColliderType {
		Sphere = 0,
		Capsule = 1,
		Ray = 2
	}

	public delegate void GraphNodeDelegate (GraphNode node);

	public delegate bool GraphNodeDelegateCancelable (GraphNode node);

	public enum HeuristicOptimizationMode {
		None = 0,
		Random = 1,
		RandomSpreadOut = 2,
		Custom = 3
	}

	public interface IFunnelGraph {
		void BuildFunnelCorridor (List<GraphNode> path, int sIndex, int eIndex, List<Vector3> left, List<Vector3> right);
		void AddPortal (GraphNode n1, GraphNode n2, List<Vector3> left, List<Vector3> right);
	}

	public interface INavmesh {
		void GetNodes (GraphNodeDelegateCancelable del);
	}

	public interface INavmeshHolder {
		Int3 GetVertex (int i);
		int GetVertexArrayIndex (int index);
		void GetTileCoordinates (int tileIndex, out int x, out int z);
	}

	public interface IPathModifier {
		int Priority { get; set; }
		ModifierData input { get; }
		ModifierData output { get; }
		void ApplyOriginal (Path p);
		void Apply (Path p, ModifierData source);
		void PreProcess (Path p);
	}

	public interface IRaycastableGraph {
		bool Linecast (Vector3 start, Vector3 end);
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint);
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
	}

	public interface IUpdatableGraph {
		void UpdateArea (GraphUpdateObject o);
		void UpdateAreaInit (GraphUpdateObject o);
		GraphUpdateThreading CanUpdateAsync (GraphUpdateObject o);
	}

	/// <summary>
	/// Flags let input and output combine several kinds of path data in one value.
	/// </summary>
	[System.Flags]
	public enum ModifierData {
		/// <summary>
		/// All is -1, which sets every bit and so includes every flag.
		/// </summary>
		All = -1,
		StrictNodePath = 1,
		NodePath = 2,
		StrictVectorPath = 4,
		VectorPath = 8,
		Original = 16,
		None = 0,
		/// <summary>
		/// Nodes is 3, StrictNodePath plus NodePath; Vector below is 12, StrictVectorPath plus
		/// VectorPath.
		/// </summary>
		Nodes = 3,
		Vector = 12
	}

	public enum NumNeighbours {
		Four = 0,
		Eight = 1,
		Six = 2
	}

	public enum RayDirection {
		Up = 0,
		Down = 1,
		Both = 2
	}
}
