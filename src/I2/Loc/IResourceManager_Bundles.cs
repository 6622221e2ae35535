/*
 * Loads an asset of the given type from a bundle path; Object is aliased to UnityEngine.Object
 * because System is also imported.
 */
using System;
using Object = UnityEngine.Object;

namespace I2.Loc
{
	public interface IResourceManager_Bundles
	{
		Object		LoadFromBundle (string path, Type assetType);
	}
}
