/*
 * Hides this renderer each frame unless FogOfWar reports its position visible.
 */
using UnityEngine;

public class FogOfWarHidden : MonoBehaviour
{
    void Update()
    {
        GetComponent<Renderer>().enabled = FogOfWar.VisibilityTest(transform.position);
    }
}
