/*
 * Builds a flat grid mesh with one quad for every 4×4 block of the material's main texture and
 * hands it to this object's MeshFilter. Awake caches the renderer's shared material and the
 * filter, and OnEnable rebuilds the mesh each time the component is enabled, in edit mode too.
 * Each quad carries two UV sets. Channel 0 spans 0–1 across the whole grid. Channel 1 holds the
 * quad's scaled lower-left corner on all four vertices, so each quad reads one constant value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View.TechArt
{
    [ExecuteAlways]
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class GeneratePerPixelMesh : MonoBehaviour
    {
        MeshFilter _meshFilter;
        Material _material;

        void Awake()
        {
            _material = GetComponent<MeshRenderer>().sharedMaterial;
            _meshFilter = GetComponent<MeshFilter>();
        }

        private void OnEnable()
        {
            Generate();
        }

        void Generate()
        {
            Texture tex = _material.mainTexture;
            // Grid size is a quarter of the texture, truncated: a 400×200 texture gives 100×50
            // quads, and a texture under 4 pixels on a side gives zero quads and an empty mesh.
            int width = (int) (tex.width * 0.25);
            int height = (int) (tex.height * 0.25);

            Mesh mesh = new Mesh();
            List<Vector3> vertices = new List<Vector3>();
            List<int> triangles = new List<int>();
            List<Vector2> verticesUVs = new List<Vector2>();
            List<Vector2> colorUVs = new List<Vector2>();
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Each quad appends four vertices, so offset − 4 is the index of this quad's
                    // first vertex; cell x=1, y=0 in a 100-wide grid gives offset 8 and indices
                    // 4–7.
                    int offset = (width * y + x + 1) * 4;
                    Vector3 vert0 = new Vector3(x, y, 0);
                    Vector3 vert1 = new Vector3(x, y + 1, 0);
                    Vector3 vert2 = new Vector3(x + 1, y + 1, 0);
                    Vector3 vert3 = new Vector3(x + 1, y, 0);

                    float xScale = width / 100f;
                    float yScale = height / 100f;

                    // Dividing by the grid size puts the corners in 0–1; these values become UV
                    // channel 0.
                    vert0.Scale(new Vector3(1f / width, 1f / height, 1));
                    vert1.Scale(new Vector3(1f / width, 1f / height, 1));
                    vert2.Scale(new Vector3(1f / width, 1f / height, 1));
                    vert3.Scale(new Vector3(1f / width, 1f / height, 1));

                    verticesUVs.Add(vert0);
                    verticesUVs.Add(vert1);
                    verticesUVs.Add(vert2);
                    verticesUVs.Add(vert3);
                    
                    // Rescales to an extent of width/100 by height/100; in the 100×50 example the
                    // grid spans 1 by 0.5.
                    vert0.Scale(new Vector3(xScale, yScale, 1));
                    vert1.Scale(new Vector3(xScale, yScale, 1));
                    vert2.Scale(new Vector3(xScale, yScale, 1));
                    vert3.Scale(new Vector3(xScale, yScale, 1));

                    // All four vertices get vert0, so the whole quad reads one constant value from
                    // UV channel 1.
                    colorUVs.Add(vert0);
                    colorUVs.Add(vert0);
                    colorUVs.Add(vert0);
                    colorUVs.Add(vert0);

                    // Centres the grid on the origin, then the ×4 below makes the final mesh
                    // 4·width/100 by 4·height/100, so the 100×50 example spans x −2..2 and y
                    // −1..1.
                    vert0 -= new Vector3(xScale * 0.5f, yScale * 0.5f, 0);
                    vert1 -= new Vector3(xScale * 0.5f, yScale * 0.5f, 0);
                    vert2 -= new Vector3(xScale * 0.5f, yScale * 0.5f, 0);
                    vert3 -= new Vector3(xScale * 0.5f, yScale * 0.5f, 0);
                    
                    vert0.Scale(new Vector3(4, 4, 4));
                    vert1.Scale(new Vector3(4, 4, 4));
                    vert2.Scale(new Vector3(4, 4, 4));
                    vert3.Scale(new Vector3(4, 4, 4));
                    
                    

                    vertices.Add(vert0);
                    vertices.Add(vert1);
                    vertices.Add(vert2);
                    vertices.Add(vert3);

                    // Two triangles per quad, corners 0-1-2 and 0-2-3, both wound the same way.
                    triangles.Add(offset - 4);
                    triangles.Add(offset - 3);
                    triangles.Add(offset - 2);
                    triangles.Add(offset - 4);
                    triangles.Add(offset - 2);
                    triangles.Add(offset - 1);
                }
            }

            // Switches to 32-bit indices above 65535 vertices: a 512×512 texture gives 128×128
            // quads and 65536 vertices, which needs UInt32.
            if (vertices.Count > 65535)
                mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
            mesh.SetVertices(vertices);
            mesh.SetTriangles(triangles, 0);
            mesh.SetUVs(0, verticesUVs);
            mesh.SetUVs(1, colorUVs);

            // A fresh Mesh is built and assigned on every enable.
            _meshFilter.mesh = mesh;
        }

    }
}
