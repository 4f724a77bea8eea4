// Stand-in for the modelling package: a plane of quad faces with vertices, indices and face colours.
using System.Collections.Generic;
using UnityEngine;

namespace ProBuilder2.Common
{
    public enum Axis { Right, Left, Up, Down, Forward, Backward }

    public static class pb_Constant
    {
        public static readonly Material DefaultMaterial = new Material { name = "Default" };
    }

    public class pb_Face
    {
        public int[] distinctIndices;
        public Color color = Color.white;
        public Material material;
    }

    public class pb_Object : Component
    {
        public pb_Face[] faces = new pb_Face[0];
        public Vector3[] vertices = new Vector3[0];

        public void SetFaceMaterial(pb_Face[] targets, Material material)
        {
            foreach (pb_Face f in targets) f.material = material;
        }
        public void SetFaceColor(pb_Face face, Color color) => face.color = color;
        /// <summary>
        /// These three methods do nothing here. In ProBuilder they rebuild and refresh the object's
        /// mesh, so face colours and materials set above never reach a mesh.
        /// </summary>
        public void ToMesh() { }
        public void Refresh() { }
        public void RefreshColors() { }
    }

    public static class pb_ShapeGenerator
    {
        /// <summary>A grid of (widthCuts + 1) x (heightCuts + 1) quads centred on the origin, in the plane the axis faces.</summary>
        public static pb_Object PlaneGenerator(float width, float height, int widthCuts, int heightCuts, Axis axis)
        {
            var go = new GameObject("Plane");
            pb_Object pb = go.AddComponent<pb_Object>();
            int nx = widthCuts + 1, ny = heightCuts + 1;
            float sx = width / nx, sy = height / ny;
            var verts = new List<Vector3>();
            var faces = new List<pb_Face>();
            for (int i = 0; i < nx; i++)
            {
                for (int j = 0; j < ny; j++)
                {
                    int start = verts.Count;
                    float x0 = -width / 2 + i * sx, y0 = -height / 2 + j * sy;
                    verts.Add(Place(x0, y0, axis));
                    verts.Add(Place(x0 + sx, y0, axis));
                    verts.Add(Place(x0, y0 + sy, axis));
                    verts.Add(Place(x0 + sx, y0 + sy, axis));
                    faces.Add(new pb_Face { distinctIndices = new[] { start, start + 1, start + 2, start + 3 } });
                }
            }
            pb.vertices = verts.ToArray();
            pb.faces = faces.ToArray();
            return pb;
        }

        static Vector3 Place(float a, float b, Axis axis) => axis switch
        {
            Axis.Up or Axis.Down => new Vector3(a, 0, b),
            Axis.Forward or Axis.Backward => new Vector3(a, b, 0),
            _ => new Vector3(0, b, a)
        };
    }
}
