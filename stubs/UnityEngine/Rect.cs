// Stand-in for the Unity engine (UnityEngine): Rect, plain C# with Unity's formulas.
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float x { get; }
        public float y { get; }
        public float width { get; }
        public float height { get; }

        public float xMin => x;
        public float yMin => y;
    }
}
