using UnityEngine;

public class FollowPlayer : MonoBehaviour
{

    void Update()
    {
        //Keeps this object at a fixed position
        transform.position = new Vector3(20.5f, 50.0f, 20.5f);
    }
}
