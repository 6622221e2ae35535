/*
 * One frame after Start, optionally swaps a material's shader for one found by name, then writes a
 * list of preset property values into the material. Each entry's Vector4 is read according to its
 * type: whole for colours and vectors, and only x for floats and ints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
    public class MaterialShaderSetter : MonoBehaviour
    {
        public List<ShaderSetterProperty> DefaultPropertiesValues = new List<ShaderSetterProperty>();

        public Material Material;
        public string ShaderName;
        
        private IEnumerator Start()
        {
            yield return null;

            if (!Material)
                yield break;
            
            if (!string.IsNullOrEmpty(ShaderName))
            {
                //try get shader from scene
                if (Shader.Find(ShaderName) is Shader shader && shader)
                {
                    Material.shader = shader;
                }
            }

            foreach (var def in DefaultPropertiesValues)
                switch (def.Type)
                {
                    case PropertyType.Color:
                        // With IsColorByte the 0–255 components are scaled to 0–1, e.g. (255, 128,
                        // 0, 255) becomes (1, about 0.5, 0, 1).
                        Material.SetColor(def.PropertyName, def.IsColorByte ? def.Value / 255f : def.Value);
                        break;
                    case PropertyType.Float:
                        Material.SetFloat(def.PropertyName, def.Value.x);
                        break;
                    case PropertyType.Int:
                        // The cast truncates toward zero, so 2.9 becomes 2.
                        Material.SetInt(def.PropertyName, (int) def.Value.x);
                        break;
                    case PropertyType.Vector:
                        Material.SetVector(def.PropertyName, def.Value);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
        }

        public enum PropertyType
        {
            Color,
            Float,
            Int,
            Vector
        }

        [Serializable]
        public class ShaderSetterProperty
        {
            public string PropertyName;
            public PropertyType Type;
            public Vector4 Value;
            public bool IsColorByte;
        }
    }
}
