/*
 * Exposes a public power flag and an audio clip; it has no behaviour of its own.
 */
using UnityEngine;

public class StaffPower : MonoBehaviour
{

		public bool powerOn;
		public AudioClip lightsOut;
	
}
