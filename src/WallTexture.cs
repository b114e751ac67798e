/*
 * When the object starts, picks this wall's main, normal and height textures from the stored Level
 * number, using four sets of texture fields.
 */
using UnityEngine;

public class WallTexture : MonoBehaviour {

    public Texture Level01_TEX, Level01_NRM, Level01_DISP, Level02_TEX, Level02_NRM, Level02_DISP, Level03_TEX, Level03_NRM, Level03_DISP, Level04_TEX, Level04_NRM, Level04_DISP;

	void Start () {
		// The checks are separate ifs, but Level reads the same value each time, so at most one
		// branch applies. A missing key reads 0 and, like any value outside 1 to 6, leaves the
		// material as it was.
		if(PlayerPrefs.GetInt("Level") == 1){
			
			// _MainTex, _BumpMap and _ParallaxMap are Unity's standard albedo, normal-map and
			// height-map slots.
			GetComponent<Renderer> ().material.SetTexture ( "_MainTex", Level01_TEX );
            GetComponent<Renderer>().material.SetTexture("_BumpMap", Level01_NRM);
            GetComponent<Renderer>().material.SetTexture("_ParallaxMap", Level01_DISP);

		} if (PlayerPrefs.GetInt ("Level") == 2) {

            GetComponent<Renderer>().material.SetTexture("_MainTex", Level02_TEX);
            GetComponent<Renderer>().material.SetTexture("_BumpMap", Level02_NRM);
            GetComponent<Renderer>().material.SetTexture("_ParallaxMap", Level02_DISP);

		} if (PlayerPrefs.GetInt ("Level") == 3) {

            GetComponent<Renderer>().material.SetTexture("_MainTex", Level03_TEX);
            GetComponent<Renderer>().material.SetTexture("_BumpMap", Level03_NRM);
            GetComponent<Renderer>().material.SetTexture("_ParallaxMap", Level03_DISP);

		} if (PlayerPrefs.GetInt ("Level") == 4) {

            GetComponent<Renderer>().material.SetTexture("_MainTex", Level04_TEX);
            GetComponent<Renderer>().material.SetTexture("_BumpMap", Level04_NRM);
            GetComponent<Renderer>().material.SetTexture("_ParallaxMap", Level04_DISP);

		} if (PlayerPrefs.GetInt ("Level") == 5) {

            // Levels 5 and 6 have no texture fields of their own and reuse the level 2 and level 3
            // sets.
            GetComponent<Renderer>().material.SetTexture("_MainTex", Level02_TEX);

            GetComponent<Renderer>().material.SetTexture("_BumpMap", Level02_NRM);

            GetComponent<Renderer>().material.SetTexture("_ParallaxMap", Level02_DISP);


        } if (PlayerPrefs.GetInt ("Level") == 6) {

            GetComponent<Renderer>().material.SetTexture("_MainTex", Level03_TEX);

            GetComponent<Renderer>().material.SetTexture("_BumpMap", Level03_NRM);

            GetComponent<Renderer>().material.SetTexture("_ParallaxMap", Level03_DISP);
        }

    }
}
