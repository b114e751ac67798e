// Stand-in for Unity's Standard Assets image effects: the components the scripts switch on and off.
// Nothing is rendered, so they have no effect.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class BlurOptimized : MonoBehaviour {}
	public class Grayscale : MonoBehaviour {}
}
