// Stand-in for the Unity engine's UI components (UnityEngine.UI, Unity 5 API): Text, Image, Slider
// and Button keep the state that the game's scripts and the host read and set; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        static readonly Material shared = new Material();
        Material own;
        float fadeFrom, fadeTo, fadeLength, fadeTime = -1;
        public Color color = Color.white;

        // One shared default material, unless one is set.
        public Material material
        {
            get { return own ?? shared; }
            set { own = value; }
        }

        // Fades the CanvasRenderer's alpha from its value now to alpha over duration seconds of frames.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = GetComponent<CanvasRenderer>().GetAlpha();
            fadeTo = alpha;
            fadeLength = duration;
            fadeTime = 0;
        }

        protected void Update()
        {
            if (fadeTime >= 0)
            {
                fadeTime += Time.deltaTime;
                GetComponent<CanvasRenderer>().SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, fadeTime / fadeLength));
                fadeTime = fadeTime >= fadeLength ? -1 : fadeTime;
            }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
    }

    public class Slider : Component
    {
        float current;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp01(value); }
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}
