/*
 * Cycles the material's texture through the frames array at framesPerSecond, wrapping back to the
 * first frame.
 */
using UnityEngine;


	public class TextureSwapAnimator : MonoBehaviour
	{

		public Texture2D[] frames;
		public int framesPerSecond = 10;

		void Update()
		{

			int i = Mathf.RoundToInt(Time.time * framesPerSecond);


			// For example, time 2.33 at 10 fps rounds to 23, and with 5 frames 23 % 5 gives index
			// 3.
			i = i % frames.Length;

			GetComponent<Renderer>().material.mainTexture = frames[i];
		}
	}
