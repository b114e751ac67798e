using UnityEngine;

/// <summary>
/// Offsets camTransform's local position around its rest point for as long as shake stays above
/// zero.
/// </summary>
public class Shake : MonoBehaviour {

	// Transform of the camera to shake. Grabs the gameObject's transform
	// if null.
	public Transform camTransform;
	
	// How long the object should shake for.

	public float shake;
	
	// Amplitude of the shake. A larger value shakes the camera harder.
	public float shakeAmount = 0.05f;
	public float decreaseFactor = 1.0f;
	
	Vector3 originalPos;
	
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable()
	{
		// Rest position is taken on enable, and every frame either offsets from it or restores it,
		// so other moves to this local position are overwritten.
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		
		if (shake > 0)
		{ 
			Camera.main.GetComponent<Animation>().enabled = false;
			camTransform.localPosition =
				originalPos + Random.insideUnitSphere* shakeAmount;
			
			// Counts down in seconds times decreaseFactor. For example, shake 0.5 with factor 2
			// ends after 0.25 s.
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			Camera.main.GetComponent<Animation>().enabled = true;
			shake = 0f;
			camTransform.localPosition = originalPos;
			
		}
	}
	
}
