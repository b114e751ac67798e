/*
 * Moves a pursuer toward the player through AIPath in distance bands and harms the player on
 * contact. Beyond 10 units it keeps path searching but does not move; within 10 it moves at 0.5,
 * and within 3 at 2.0. Touching the player deals 50 damage, triggers a heart shock and deactivates
 * the object. It also restores the music, since Update no longer runs afterwards to reset it.
 */
using UnityEngine;

public class MistAI : MonoBehaviour {

    protected float dist;
    protected int hitDamage = 50;

    void Update() {

        dist = Vector3.Distance(transform.position, Camera.main.transform.parent.transform.position);

        // Music is lowered while within 40 units and raised beyond.
        if (dist <= 40.0f) {
            MusicControl.musicDown = true;
            MusicControl.musicUp = false;
        } else {
            MusicControl.musicUp = true;
            MusicControl.musicDown = false;
        }

        if (dist < 10.0f) {
            GetComponent<AIPath>().canSearch = true;
            GetComponent<AIPath>().canMove = true;
            GetComponent<AIPath>().speed = 0.5f;
            if (dist < 3.0f) {
                GetComponent<AIPath>().speed = 2.0f;
            }
        } else {
            GetComponent<AIPath>().canSearch = true;
            GetComponent<AIPath>().canMove = false;
        }

    }

    void OnControllerColliderHit(ControllerColliderHit hit) {

        if (hit.collider.name == "ThePlayer") {
            Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
            HeartRate.heartShock = true;
            transform.gameObject.SetActive(false);
            MusicControl.musicUp = true;
            MusicControl.musicDown = false;
        }

    }

}
