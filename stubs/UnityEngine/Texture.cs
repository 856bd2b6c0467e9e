// Stand-in for UnityEngine.Texture (an image asset).
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
