/*
 * Hides props and spawn objects placed next to this object once dungeon generation has finished,
 * then rescans the pathfinding graph. Start reads a completion flag from the object named
 * Generator and, if generation is done and runOnce is still false, calls CheckCollisions. That
 * method casts one vertical ray and four horizontal rays filtered by myLayerMask. Whenever a ray
 * hits a collider named Spawn Border, it deactivates named children of that collider's parent. The
 * shared hit field is rewritten by every cast, and runOnce becomes true only after the final
 * pathfinding scan.
 */
using UnityEngine;

public class SpawnCollide : MonoBehaviour
{

    /// <summary>
    /// Every raycast in CheckCollisions uses this mask, so a Spawn Border collider is seen only if
    /// its layer is included here. A closer collider on an included layer blocks the ray, because
    /// Physics.Raycast reports only the first hit along it.
    /// </summary>
    public LayerMask myLayerMask;
    protected Ray ray;
    /// <summary>
    /// All five casts reuse this field. Each block reads it only inside its own successful-cast
    /// branch, so a later cast cannot disturb an earlier block's result.
    /// </summary>
    protected RaycastHit hit;

    /// <summary>
    /// Public, so it can be ticked in the Inspector to stop Start from running the check.
    /// CheckCollisions sets it true at the very end and never reads it, so a direct call still runs
    /// in full.
    /// </summary>
    public bool runOnce;
    // Use this for initialization
    void Start()
    {
        // Requires a scene object named exactly Generator with a RuntimeGeneratorBehaviour
        // component; GameObject.Find returns null otherwise, and this line would then throw. If
        // generation is not yet complete when Start runs, nothing happens here, and the check has
        // to come from a direct call to CheckCollisions.
        if (runOnce == false && GameObject.Find("Generator").GetComponent<RuntimeGeneratorBehaviour>().DungeonGeneratedComplete)
        {
            CheckCollisions();
        }

    }

    /// <summary>
    /// Runs one vertical cast and then four horizontal casts, in order. Each cast that hits a
    /// collider named Spawn Border hides children of that border's parent. The method finishes with
    /// a pathfinding rescan, so the graph reflects the now-inactive objects. A cast can hit the
    /// same border as an earlier cast; deactivating an already inactive object again changes
    /// nothing.
    /// </summary>
    public void CheckCollisions()
    {
        // The ray starts 5 units below this object and travels 10 units up, so it covers from 5
        // below to 5 above. For an object at (10, 2, 4), the ray starts at (10, -3, 4) and ends at
        // (10, 7, 4). A collider that already contains the start point is not reported by
        // Physics.Raycast.
        if (Physics.Raycast(new Vector3(this.transform.position.x, this.transform.position.y - 5f, this.transform.position.z), Vector3.up, out hit, 10f, myLayerMask))
        {
            // The match is on the exact collider name, with case and spaces, not on a tag or
            // component. Colliders on the mask with any other name are ignored even when they are
            // hit.
            if (hit.collider.name == "Spawn Border")
            {
                // The vertical cast hides only the chest. Transform.FindChild looks only at the
                // direct children of the border's parent, so a deeper Spawn Chest is not found.
                // The border collider must have a parent, or the parent access throws.
                if (hit.collider.transform.parent.FindChild("Spawn Chest") != null)
                {
                    hit.collider.transform.parent.FindChild("Spawn Chest").gameObject.SetActive(false);
                }

            }
        }




        // Vector3.forward is the world +Z axis, not this object's facing, so rotating the object
        // does not change the direction tested. The ray is only 1 unit long: from (10, 2, 4) it
        // reaches (10, 2, 5), so only borders within that distance count.
        if (Physics.Raycast(this.transform.position, Vector3.forward, out hit, 1f, myLayerMask))
        {
            // A hit from any of the four horizontal casts hides the same list of children. The
            // upward cast, by contrast, hides only the chest.
            if (hit.collider.name == "Spawn Border")
            {
                // Each name is looked up twice, once for the null test and once to deactivate it.
                // A missing child is just skipped, so a border parent can hold any subset of these
                // names.
                if (hit.collider.transform.parent.FindChild("Spawn Chest") != null)
                {
                    hit.collider.transform.parent.FindChild("Spawn Chest").gameObject.SetActive(false);
                }

                // Names must match the child objects exactly. A child whose name is not in this
                // list stays active even when its border is hit.
                if (hit.collider.transform.parent.FindChild("Spawn Skeleton") != null)
                {
                    hit.collider.transform.parent.FindChild("Spawn Skeleton").gameObject.SetActive(false);
                }

                if (hit.collider.transform.parent.FindChild("Locker") != null)
                {
                    hit.collider.transform.parent.FindChild("Locker").gameObject.SetActive(false);
                }
                // Chains and Corner Chains are separate exact-name lookups, so neither one matches
                // the other.
                if (hit.collider.transform.parent.FindChild("Chains") != null)
                {
                    hit.collider.transform.parent.FindChild("Chains").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Corner Chains") != null)
                {
                    hit.collider.transform.parent.FindChild("Corner Chains").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Shelf") != null)
                {
                    hit.collider.transform.parent.FindChild("Shelf").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Pipe") != null)
                {
                    hit.collider.transform.parent.FindChild("Pipe").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Table") != null)
                {
                    hit.collider.transform.parent.FindChild("Table").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Chair") != null)
                {
                    hit.collider.transform.parent.FindChild("Chair").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Barrel") != null)
                {
                    hit.collider.transform.parent.FindChild("Barrel").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("PictureFrame") != null)
                {
                    hit.collider.transform.parent.FindChild("PictureFrame").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Newspaper Item") != null)
                {
                    hit.collider.transform.parent.FindChild("Newspaper Item").gameObject.SetActive(false);
                }
                // This child is deactivated the same way as the decorative props. After it is
                // hidden, it is no longer active in the scene.
                if (hit.collider.transform.parent.FindChild("Exit Switch Spawn") != null)
                {
                    hit.collider.transform.parent.FindChild("Exit Switch Spawn").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("HotelTable") != null)
                {
                    hit.collider.transform.parent.FindChild("HotelTable").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Cabinet") != null)
                {
                    hit.collider.transform.parent.FindChild("Cabinet").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Mannequin") != null)
                {
                    hit.collider.transform.parent.FindChild("Mannequin").gameObject.SetActive(false);
                }
                // Last entry of the forward list. The back, right and left blocks below repeat
                // this same list in the same order, so a new name needs adding to all four.
                if (hit.collider.transform.parent.FindChild("Bed02") != null)
                {
                    hit.collider.transform.parent.FindChild("Bed02").gameObject.SetActive(false);
                }
            }
        }

        // Same 1-unit test along world -Z. From (10, 2, 4) the ray ends at (10, 2, 3).
        if (Physics.Raycast(this.transform.position, Vector3.back, out hit, 1f, myLayerMask))
        {
            if (hit.collider.name == "Spawn Border")
            {
                if (hit.collider.transform.parent.FindChild("Spawn Chest") != null)
                {
                    hit.collider.transform.parent.FindChild("Spawn Chest").gameObject.SetActive(false);
                }

                if (hit.collider.transform.parent.FindChild("Spawn Skeleton") != null)
                {
                    hit.collider.transform.parent.FindChild("Spawn Skeleton").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Locker") != null)
                {
                    hit.collider.transform.parent.FindChild("Locker").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Chains") != null)
                {
                    hit.collider.transform.parent.FindChild("Chains").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Corner Chains") != null)
                {
                    hit.collider.transform.parent.FindChild("Corner Chains").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Shelf") != null)
                {
                    hit.collider.transform.parent.FindChild("Shelf").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Pipe") != null)
                {
                    hit.collider.transform.parent.FindChild("Pipe").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Table") != null)
                {
                    hit.collider.transform.parent.FindChild("Table").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Chair") != null)
                {
                    hit.collider.transform.parent.FindChild("Chair").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Barrel") != null)
                {
                    hit.collider.transform.parent.FindChild("Barrel").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("PictureFrame") != null)
                {
                    hit.collider.transform.parent.FindChild("PictureFrame").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Newspaper Item") != null)
                {
                    hit.collider.transform.parent.FindChild("Newspaper Item").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Exit Switch Spawn") != null)
                {
                    hit.collider.transform.parent.FindChild("Exit Switch Spawn").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("HotelTable") != null)
                {
                    hit.collider.transform.parent.FindChild("HotelTable").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Cabinet") != null)
                {
                    hit.collider.transform.parent.FindChild("Cabinet").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Mannequin") != null)
                {
                    hit.collider.transform.parent.FindChild("Mannequin").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Bed02") != null)
                {
                    hit.collider.transform.parent.FindChild("Bed02").gameObject.SetActive(false);
                }
            }
        }

        // Same test along world +X. From (10, 2, 4) the ray ends at (11, 2, 4).
        if (Physics.Raycast(this.transform.position, Vector3.right, out hit, 1f, myLayerMask))
        {
            if (hit.collider.name == "Spawn Border")
            {
                if (hit.collider.transform.parent.FindChild("Spawn Chest") != null)
                {
                    hit.collider.transform.parent.FindChild("Spawn Chest").gameObject.SetActive(false);
                }

                if (hit.collider.transform.parent.FindChild("Spawn Skeleton") != null)
                {
                    hit.collider.transform.parent.FindChild("Spawn Skeleton").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Locker") != null)
                {
                    hit.collider.transform.parent.FindChild("Locker").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Chains") != null)
                {
                    hit.collider.transform.parent.FindChild("Chains").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Corner Chains") != null)
                {
                    hit.collider.transform.parent.FindChild("Corner Chains").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Shelf") != null)
                {
                    hit.collider.transform.parent.FindChild("Shelf").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Pipe") != null)
                {
                    hit.collider.transform.parent.FindChild("Pipe").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Table") != null)
                {
                    hit.collider.transform.parent.FindChild("Table").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Chair") != null)
                {
                    hit.collider.transform.parent.FindChild("Chair").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Barrel") != null)
                {
                    hit.collider.transform.parent.FindChild("Barrel").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("PictureFrame") != null)
                {
                    hit.collider.transform.parent.FindChild("PictureFrame").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Newspaper Item") != null)
                {
                    hit.collider.transform.parent.FindChild("Newspaper Item").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Exit Switch Spawn") != null)
                {
                    hit.collider.transform.parent.FindChild("Exit Switch Spawn").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("HotelTable") != null)
                {
                    hit.collider.transform.parent.FindChild("HotelTable").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Cabinet") != null)
                {
                    hit.collider.transform.parent.FindChild("Cabinet").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Mannequin") != null)
                {
                    hit.collider.transform.parent.FindChild("Mannequin").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Bed02") != null)
                {
                    hit.collider.transform.parent.FindChild("Bed02").gameObject.SetActive(false);
                }
            }
        }

        // Same test along world -X, the last of the four horizontal casts. From (10, 2, 4) the ray
        // ends at (9, 2, 4).
        if (Physics.Raycast(this.transform.position, Vector3.left, out hit, 1f, myLayerMask))
        {
            if (hit.collider.name == "Spawn Border")
            {
                if (hit.collider.transform.parent.FindChild("Spawn Chest") != null)
                {
                    hit.collider.transform.parent.FindChild("Spawn Chest").gameObject.SetActive(false);
                }

                if (hit.collider.transform.parent.FindChild("Spawn Skeleton") != null)
                {
                    hit.collider.transform.parent.FindChild("Spawn Skeleton").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Locker") != null)
                {
                    hit.collider.transform.parent.FindChild("Locker").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Chains") != null)
                {
                    hit.collider.transform.parent.FindChild("Chains").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Corner Chains") != null)
                {
                    hit.collider.transform.parent.FindChild("Corner Chains").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Shelf") != null)
                {
                    hit.collider.transform.parent.FindChild("Shelf").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Pipe") != null)
                {
                    hit.collider.transform.parent.FindChild("Pipe").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Table") != null)
                {
                    hit.collider.transform.parent.FindChild("Table").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Chair") != null)
                {
                    hit.collider.transform.parent.FindChild("Chair").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Barrel") != null)
                {
                    hit.collider.transform.parent.FindChild("Barrel").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("PictureFrame") != null)
                {
                    hit.collider.transform.parent.FindChild("PictureFrame").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Newspaper Item") != null)
                {
                    hit.collider.transform.parent.FindChild("Newspaper Item").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Exit Switch Spawn") != null)
                {
                    hit.collider.transform.parent.FindChild("Exit Switch Spawn").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("HotelTable") != null)
                {
                    hit.collider.transform.parent.FindChild("HotelTable").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Cabinet") != null)
                {
                    hit.collider.transform.parent.FindChild("Cabinet").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Mannequin") != null)
                {
                    hit.collider.transform.parent.FindChild("Mannequin").gameObject.SetActive(false);
                }
                if (hit.collider.transform.parent.FindChild("Bed02") != null)
                {
                    hit.collider.transform.parent.FindChild("Bed02").gameObject.SetActive(false);
                }
            }
        }

        // Rescans the active pathfinding graphs after all deactivation is done, so the removed
        // objects are reflected. It runs once per call, even when no cast hit anything, so every
        // instance that runs the check triggers its own scan. It requires an active AstarPath
        // instance in the scene.
        AstarPath.active.Scan();
        // Set only after the scan has finished. If anything above throws, the flag stays false.
        runOnce = true;
    }
}
