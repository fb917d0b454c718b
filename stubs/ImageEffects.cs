// Stand-in for the Standard Assets image effect VignetteAndChromaticAberration: it keeps the two
// values that the game's scripts set and read; nothing is drawn.
namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour
    {
        public float intensity;
        public float chromaticAberration;
    }
}
