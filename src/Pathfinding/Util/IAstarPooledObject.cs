/*
 * Contract for pooled objects, notified when each one enters the pool.
 */
namespace Pathfinding.Util {

	public interface IAstarPooledObject {
		void OnEnterPool ();
	}
}
