// Stand-in for the Unity engine: an orthographic camera over a phone screen of pixelWidth by pixelHeight.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 10;
        public int pixelWidth = 720;
        public int pixelHeight = 1280;

        /// <summary>
        /// Takes any camera and ignores tags, whereas Unity's main needs the MainCamera tag.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        float UnitsPerPixel => 2 * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2f, p.z - c.z);
        }
    }
}
