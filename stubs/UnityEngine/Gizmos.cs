// Stand-in for UnityEngine.Gizmos (Unity engine): the editor's scene-view drawing; it holds its
// colour and draws nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
