/*
 * Base for meshes that draw a skinned sprite's shape with their own material, whose color is set
 * to black. On initialization it builds the mesh and material and copies the sprite's vertices,
 * triangles, UVs and texture. Each LateUpdate, once the SpriteSkin has deformed vertices, it hands
 * over to OnLateUpdate, which subclasses use to reshape the vertices. Cache is a shared vertex
 * list that subclasses refill before writing it into the mesh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.U2D;
using UnityEngine.U2D.Animation;

namespace CodeBase.View.TechArt.PostProcessing.Shadows
{
    public class SpriteSkinShadow : MonoBehaviour
    {
        static readonly int MainTex = Shader.PropertyToID("_MainTex");
        static readonly int Color1 = Shader.PropertyToID("_Color");
        protected readonly List<Vector3> Cache = new List<Vector3>();
        public SpriteSkin SpriteSkin;
        protected SpriteRenderer SpriteRenderer;
        MeshRenderer _meshRenderer;
        protected MeshFilter MeshFilter;

        [SerializeField] protected Material _material;
        [SerializeField] protected Mesh _mesh;

        void Awake()
        {
            Initialize();
        }

        protected virtual void Initialize()
        {
            MeshFilter = GetComponent<MeshFilter>();
            _meshRenderer = GetComponent<MeshRenderer>();
            CreateMesh();
            // A new material per instance, colored black, replaces whatever materials the renderer
            // had.
            _material = new Material(Shader.Find("Greedventory/G_DrawShadowToRT"));
            _material.SetColor(Color1, Color.black);
            _meshRenderer.materials = new[] {_material};
            // Without a SpriteSkin, the sprite data is copied later from LateUpdate, once a
            // SpriteSkin has been assigned.
            if (SpriteSkin == null)
                return;
            CopyDataFromSprite();
        }

        void CreateMesh()
        {
            _mesh = new Mesh
            {
                name = gameObject.name
            };
            MeshFilter.sharedMesh = _mesh;
        }

        public void CopyDataFromSprite()
        {
            SpriteRenderer = SpriteSkin.GetComponent<SpriteRenderer>();
            var sprite = SpriteRenderer.sprite;
            var z = transform.localPosition.z;
            Cache.Clear();
            // Sprite vertices are 2D, so each one gets this object's local z. Triangle indices are
            // widened from ushort to int.
            Cache.AddRange(sprite.vertices.Select(v => new Vector3(v.x, v.y, z)));
            _mesh.SetVertices(Cache);
            _mesh.triangles = sprite.triangles.Select(t => (int) t).ToArray();
            _mesh.uv = sprite.uv;
            _material.SetTexture(MainTex, sprite.texture);
        }

        void LateUpdate()
        {
            // Nothing happens until the skin has deformed vertices. Before the subclass hook runs,
            // the mesh and material are rebuilt if either is missing, and the sprite data is
            // copied if it never was.
            if (SpriteSkin == null || !SpriteSkin.HasCurrentDeformedVertices())
                return;
            if (_mesh == null || _material == null)
                Initialize();

            if (SpriteRenderer == null)
                CopyDataFromSprite();

            OnLateUpdate();
        }

        protected virtual void OnLateUpdate()
        {
        }

        void OnDestroy()
        {
            // This component created both objects, so it destroys them and clears the fields.
            DestroyBothModes(_mesh);
            _mesh = null;
            DestroyBothModes(_material);
            _material = null;
        }

        void DestroyBothModes(Object obj)
        {
            Destroy(obj);
        }
    }
}
