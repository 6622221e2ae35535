/*
 * Fits CharacterBlowObject to the bounds of the assigned sprite's current frame and points its
 * shared material at the same texture region, hiding the original sprite. SetRenderer must be
 * called before UpdateCharacterBlow, which reads the stored renderer.
 */
using UnityEngine;

namespace View.Controllers
{
    [ExecuteAlways]
    public class CharacterBlowSetTexture : MonoBehaviour
    {
        private static readonly int MainTexId = Shader.PropertyToID("_MainTex");
        private static readonly int MainTexStId = Shader.PropertyToID("_MainTex_ST");
        
        public Vector3 Offset;
        public GameObject CharacterBlowObject;

        private SpriteRenderer _characterRenderer;

        public void SetRenderer(SpriteRenderer spriteRenderer)
        {
            _characterRenderer = spriteRenderer;
        }

        public void UpdateCharacterBlow()
        {
            var characterRenderer = _characterRenderer;
            var s = characterRenderer.sprite;
            // A white tint with alpha 0 makes the source sprite fully transparent while the blow
            // object samples the same texture.
            characterRenderer.color = new Color(1, 1, 1, 0);
            var rendererUVs = s.uv;
            var rendererVertices = s.vertices;
            // The copy, with z set to 0, is used only to find the bounds.
            var verts =  new Vector3[rendererVertices.Length]; 

            // Minima start at MaxValue and maxima at MinValue, so the first vertex sets both ends
            // of each range.
            float minX = float.MaxValue, maxX = float.MinValue, 
                minY = float.MaxValue, maxY = float.MinValue;

            float minU = float.MaxValue, maxU = float.MinValue, 
                minV = float.MaxValue, maxV = float.MinValue;

            for (var i = 0;  i < rendererVertices.Length; i++)
            {
                verts[i] = new Vector3(rendererVertices[i].x, rendererVertices[i].y, 0);
                
                if (minX > verts[i].x)
                    minX = verts[i].x;

                if (maxX < verts[i].x)
                    maxX = verts[i].x;


                if (minY > verts[i].y)
                    minY = verts[i].y;

                if (maxY < verts[i].y)
                    maxY = verts[i].y;
            }

            // The UV bounds give the sprite's rectangle in its texture; for example, minU 0.25 and
            // maxU 0.5 select a quarter-width slice that starts a quarter of the way in.
            for (var i = 0; i < rendererUVs.Length; i++)
            {
                if (minU > rendererUVs[i].x)
                    minU = rendererUVs[i].x;

                if (maxU < rendererUVs[i].x)
                    maxU = rendererUVs[i].x;

                if (minV > rendererUVs[i].y)
                    minV = rendererUVs[i].y;

                if (maxV < rendererUVs[i].y)
                    maxV = rendererUVs[i].y;
            }

            var uvsTransform = new Vector2(minU, minV);
            
            var material = CharacterBlowObject.GetComponent<MeshRenderer>().sharedMaterial;
            // Width goes on X, negated, and height goes on Z, with Y left at 1; for example,
            // bounds of x from -0.5 to 0.5 and y from 0 to 2 give a scale of (-1, 1, 2).
            CharacterBlowObject.transform.localScale = new Vector3(-(maxX - minX), 1, maxY - minY);
            // Centres the object on the bounds at z -1, then subtracts Offset; the bounds above
            // give (0, 1, -1) minus Offset.
            CharacterBlowObject.transform.localPosition = new Vector3((maxX + minX) * 0.5f, (maxY + minY) * 0.5f, -1) - Offset;
            // _MainTex_ST holds tiling in xy and offset in zw, so the material samples only the
            // sprite's UV rectangle. Because sharedMaterial is used, every renderer sharing this
            // material changes too.
            material.SetVector(MainTexStId, new Vector4(maxU - minU, maxV - minV,uvsTransform.x, uvsTransform.y));
            material.SetTexture(MainTexId, s.texture);
        }
    }
}
