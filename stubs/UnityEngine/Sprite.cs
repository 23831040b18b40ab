// Part of the UnityEngine.Sprite stand-in (Unity engine): a sprite made from a texture's area.
namespace UnityEngine
{
    public partial class Sprite
    {
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name, texture = texture, rect = rect, pivot = pivot };
        }
    }
}
