/*
 * Holds two inspector-assigned audio clips and has no behaviour of its own.
 */
using UnityEngine;

public class RunningFootsteps : MonoBehaviour 
{
	public AudioClip runningFootstepsSound;
	public AudioClip childLaughSound;
}
