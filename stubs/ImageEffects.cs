// Stand-in for the renderer's image effects and for the libraries that the scripts import and do
// not call (Boo.Lang, UnityEngine.AI): the effects keep their settings and draw nothing.
namespace UnityStandardAssets.ImageEffects
{
    public class Blur : UnityEngine.MonoBehaviour
    {
    }

    public class Twirl : UnityEngine.MonoBehaviour
    {
        public float angle;
    }
}

namespace Boo.Lang
{
    // The namespace is imported and nothing in it is called.
    static class Imported
    {
    }
}

namespace UnityEngine.AI
{
    static class Imported
    {
    }
}
