/*
 * Reveals fog within fowRevealRange of this object, at most once per FogOfWar.UpdateInterval.
 */
using UnityEngine;

public class FogOfWarRevealer : MonoBehaviour
{
    public float fowRevealRange = 5.5f;
    private float fowCooldown = 0.0f;

    void Update()
    {
        HandleFOWRevealing();
    }

    protected void HandleFOWRevealing()
    {
        fowCooldown -= Time.deltaTime;

        if (fowCooldown < 0.0f)
        {
            FogOfWar.RevealAroundPoint(transform.position, fowRevealRange);
            // Adding keeps the leftover time, so the interval does not drift with frame length.
            fowCooldown += FogOfWar.UpdateInterval;
        }
    }
}
