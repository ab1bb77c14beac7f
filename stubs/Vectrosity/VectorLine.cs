// Stand-in for Vectrosity, the line-drawing package: a line keeps its look, and drawing it makes
// the GameObject that stands for it on screen. End caps are kept by name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType
    {
        Continuous
    }

    public enum Joins
    {
        None
    }

    public enum EndCap
    {
        Mirror
    }

    public class VectorLine
    {
        static readonly HashSet<string> endCaps = new HashSet<string>();

        readonly string name;
        public Color color = Color.white;
        public float lineWidth;
        public float textureScale;
        public float textureOffset;
        public Transform drawTransform;

        public VectorLine(string name, List<Vector3> points, float width, LineType lineType, Joins joins)
            : this(name, points, null, width, lineType, joins)
        {
        }

        public VectorLine(string name, List<Vector3> points, Texture texture, float width, LineType lineType, Joins joins)
        {
            this.name = name;
            lineWidth = width;
        }

        /// <summary>
        /// Here Draw3D makes an empty GameObject named after the line and stores it in
        /// drawTransform. In Vectrosity, drawTransform is set by the caller and moves the line's
        /// points.
        /// </summary>
        public void Draw3D()
        {
            if (drawTransform == null)
            {
                drawTransform = new GameObject(name).transform;
            }
        }

        public static void Destroy(ref VectorLine line)
        {
            if (line != null && line.drawTransform != null)
            {
                UnityEngine.Object.Destroy(line.drawTransform.gameObject);
            }
            line = null;
        }

        public static void SetEndCap(string name, EndCap capType, Texture2D frontTexture, Texture2D backTexture)
        {
            endCaps.Add(name);
        }

        public static void RemoveEndCap(string name)
        {
            if (!endCaps.Remove(name))
            {
                throw new ArgumentException("No end cap named " + name);
            }
        }
    }
}
