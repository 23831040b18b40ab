// Stand-in for UnityEngine.SpriteRenderer (Unity engine): holds its sprite, a blank one until art is
// set; nothing is drawn.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; } = new Sprite { name = "blank", texture = new Texture2D { name = "blank" } };
    }
}
