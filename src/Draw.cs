/*
 * Toggles three separate drawers on one object, each with its own open flag, sound and open or
 * close animation. Opening any drawer on an artifact chest also turns on the artifact's point
 * light while Inventory.artifact is still 0. Closing never turns that light off again.
 */
using UnityEngine;

public class Draw : MonoBehaviour
{
    public AudioClip onSound;
    public AudioClip offSound;

    /// <summary>
    /// Each flag flips on every call to its own toggle method and picks the next clip and
    /// animation.
    /// </summary>
    public bool draw1Open;
    public bool draw2Open;
    public bool draw3Open;

    public bool artifactChest;

    public void draw1Toggle()
    {
        if (draw1Open)
        {
            // PlayClipAtPoint plays the clip from a temporary source at the drawer's position.
            AudioSource.PlayClipAtPoint(offSound, transform.position);
            draw1Open = !draw1Open;
            GetComponent<Animation>().Play("draw1-close");
        }
        else
        {
            AudioSource.PlayClipAtPoint(onSound, transform.position);
            draw1Open = !draw1Open;
            GetComponent<Animation>().Play("draw1-open");
            
            // Lights the artifact only while it has not yet been taken (count 0), so that it
            // stands out when the drawer is opened.
            if(artifactChest && Inventory.artifact == 0)
            {
                GameObject.Find("Artifact Item").transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
            }
        }
    }

    public void draw2Toggle()
    {
        if (draw2Open)
        {
            AudioSource.PlayClipAtPoint(offSound, transform.position);
            draw2Open = !draw2Open;
            GetComponent<Animation>().Play("draw2-close");
        }
        else
        {
            // Same flow as draw1Toggle, using the second drawer's flag and animation names.
            AudioSource.PlayClipAtPoint(onSound, transform.position);
            draw2Open = !draw2Open;
            GetComponent<Animation>().Play("draw2-open");
            if (artifactChest && Inventory.artifact == 0)
            {
                GameObject.Find("Artifact Item").transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
            }
        }
    }

    public void draw3Toggle()
    {
        if (draw3Open)
        {
            AudioSource.PlayClipAtPoint(offSound, transform.position);
            draw3Open = !draw3Open;
            GetComponent<Animation>().Play("draw3-close");
        }
        else
        {
            // Same flow as draw1Toggle, using the third drawer's flag and animation names.
            AudioSource.PlayClipAtPoint(onSound, transform.position);
            draw3Open = !draw3Open;
            GetComponent<Animation>().Play("draw3-open");
            
            if(artifactChest && Inventory.artifact == 0)
            {
                GameObject.Find("Artifact Item").transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
            }
        }
    }
}
