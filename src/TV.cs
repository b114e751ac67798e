/*
 * Drives a TV whose screen is the parent's "Static" child, with a "Spotlight" light under it. The
 * light's enabled state is what counts as on or off. Start matches the screen to the light and
 * picks a video material and clip from the saved "Level" value. Update swaps in looping static
 * once the video's movie stops. tvSwitch toggles the set, but after a random number of switch-ons
 * the TV breaks for good.
 */
using UnityEngine;

public class TV : MonoBehaviour {

	public AudioClip onSound, offSound, staticSound, vid01Sound, vid02Sound, vid03Sound, vid04Sound, tvPopSound;
	public bool on;
	public Material tvOn, tvOn02, tvOn03, tvOn04, tvStatic, tvCracked, tvOff;

	/// <summary>
	/// Set by Update when the video ends, so later switch-ons no longer restart the video.
	/// </summary>
	protected bool videoComplete = false;
	protected int onNumber;
	protected int onRandomNumber;

	// Use this for initialization
	void Start () {
		// The int overload gives 4 to 9. With 4, switch-ons 1, 2 and 3 work and the fourth breaks
		// the TV, so it turns on between 3 and 8 times.
		onRandomNumber = Random.Range(4, 10);
		on = transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled;
		if (!transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled){
			on = false;
			transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOff;
			transform.parent.FindChild("Static").GetComponent<AudioSource>().mute = true;
			transform.parent.FindChild("Static").GetComponent<AudioSource>().Pause();
		} else if (transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled){
			on = true;
			// Levels 1, 2, 3 and 6 share the first video, and 4, 5 and 7 each have their own. For
			// any other level, the material and clip are left as they were.
			if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 6){
				transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn;
				transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid01Sound;
			}
			if (PlayerPrefs.GetInt("Level") == 4){
				transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn02;
				transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid02Sound;
			}
			if (PlayerPrefs.GetInt("Level") == 5){
				transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn03;
				transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid03Sound;
			}
			if (PlayerPrefs.GetInt("Level") == 7){
				transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn04;
				transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid04Sound;
			}
			((MovieTexture)transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material.mainTexture).Stop();
			((MovieTexture)transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material.mainTexture).Play();
			// Unmuting undoes the mute that a switched-off TV would have.
			transform.parent.FindChild("Static").GetComponent<AudioSource>().mute = false;
			transform.parent.FindChild("Static").GetComponent<AudioSource>().Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// This check runs every frame. After static is applied, the static movie loops and keeps
		// playing, so the branch does not fire again while it plays.
		if (on && !((MovieTexture)transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material.mainTexture).isPlaying){
			transform.parent.FindChild("Static").transform.gameObject.GetComponent<AudioSource>().clip = staticSound;
			transform.parent.FindChild("Static").transform.gameObject.GetComponent<AudioSource>().loop = true;
			transform.parent.FindChild("Static").transform.gameObject.GetComponent<AudioSource>().Play();
			transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvStatic;
			((MovieTexture)transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material.mainTexture).loop = true;
			((MovieTexture)transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material.mainTexture).Play();
			videoComplete = true;
		}
	}

	public void tvSwitch(){
		// An enabled light means the TV is on, so this press turns it off. The audio is muted
		// rather than stopped.
		if (transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled){
			on = false;
			AudioSource.PlayClipAtPoint(offSound, transform.position);
			transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOff;
			transform.parent.FindChild("Static").GetComponent<AudioSource>().mute = true;
			transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled = !transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled;
		} else {
			// Each attempt to switch on counts, and this is compared against the limit drawn in
			// Start.
			onNumber ++;
			if (onNumber < onRandomNumber){
				on = true;
				AudioSource.PlayClipAtPoint(onSound, transform.position);
				if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 6){
					transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn;
					transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid01Sound;
				}
				if (PlayerPrefs.GetInt("Level") == 4){
					transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn02;
					transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid02Sound;
				}
				if (PlayerPrefs.GetInt("Level") == 5){
					transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn03;
					transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid03Sound;
				}
				if (PlayerPrefs.GetInt("Level") == 7){
					transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvOn04;
					transform.parent.FindChild("Static").GetComponent<AudioSource>().clip = vid04Sound;
				}
				transform.parent.FindChild("Static").GetComponent<AudioSource>().mute = false;
				// The video and audio are restarted only if the audio is not already playing and
				// the video has not finished. Otherwise, a muted source that is still running
				// simply becomes audible again.
				if (!transform.parent.FindChild("Static").GetComponent<AudioSource>().isPlaying && !videoComplete){
					((MovieTexture)transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material.mainTexture).Stop();
					((MovieTexture)transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material.mainTexture).Play();
					transform.parent.FindChild("Static").GetComponent<AudioSource>().Play();
				}
				// Toggling the light is what marks the TV as on for the next call.
				transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled = !transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled;
			}else{
				// The TV breaks: it plays a pop, shakes the main camera through its Shake
				// component, starts a white CameraFade2 fade, and switches to the cracked material
				// with the light off.
				AudioSource.PlayClipAtPoint(tvPopSound, transform.position);
				Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
				Camera.main.GetComponent<Shake>().shake = 0.2f;
				CameraFade2.StartAlphaFade(Color.white, true, 0.5f, 0f);
				transform.parent.FindChild("Static").FindChild("Spotlight").GetComponent<Light>().enabled = false;
				transform.parent.FindChild("Static").transform.gameObject.GetComponent<Renderer>().material = tvCracked;
				// Disables this object's BoxCollider and plays its particle system.
				transform.GetComponent<BoxCollider>().enabled = false;
				transform.GetComponent<ParticleSystem>().Play();
			}
		}
	}
}
