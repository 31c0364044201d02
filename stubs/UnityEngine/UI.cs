// A plain stand-in for the Unity engine's UI: the parts of the screen that the scripts read and write.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float minValue = 0.0f;
        public float maxValue = 1.0f;
        private float current;

        // Kept between minValue and maxValue.
        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }
    }
}
