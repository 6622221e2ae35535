using System.Linq;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
	/// <summary>
	/// Builds the mesh from the sprite's geometry; Sprite must be set before Awake or it throws.
	/// </summary>
	public class MeshParticles : ControllerBase
	{
		private MeshFilter _mf;
		public Sprite Sprite;

		protected override void OnAwake()
		{
			base.OnAwake();
			_mf = GetComponent<MeshFilter>();
			_mf.mesh.vertices = Sprite.vertices.Select(v2 => new Vector3(v2.x, v2.y, 0f)).ToArray();
			_mf.mesh.triangles = Sprite.triangles.Select(x => (int) x).ToArray();
			_mf.mesh.uv = Sprite.uv;
		}

		public override void Update()
		{
			if (Sprite == null)
				return;
		}

		public void SetVerticies(Sprite sprite)
		{
			Sprite = sprite;
			// The mesh is cleared first, then vertices are assigned before triangles as in Awake;
			// Unity rejects vertex arrays smaller than the current triangle indices.
			_mf.mesh.Clear();
			_mf.mesh.vertices = Sprite.vertices.Select(v2 => new Vector3(v2.x, v2.y, 0f)).ToArray();
			_mf.mesh.triangles = Sprite.triangles.Select(x => (int) x).ToArray();
			_mf.mesh.uv = Sprite.uv;
		}
	}
}
