/*
 * Eases the material's texture offset horizontally back and forth between 0 and 0.02.
 */
using UnityEngine;

public class TextureRotate : MonoBehaviour
{
	void Update()
	{
		transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Mathf.SmoothStep(0.0f, 0.02f, Mathf.PingPong(Time.time / 2, 1)), 0f);
	}
}
