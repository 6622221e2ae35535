/*
 * Spawns and plays an FX prefab at this object's position whenever OnDisabled runs, except while
 * the application is quitting.
 */
using Assets.CodeBase.View.Controllers;

namespace Assets.CodeBase.View.Components
{
	public class FxOnDestroy : ControllerBase
	{
		public SpriteFX FXPref;

		private bool _isQuitting;

		private void OnApplicationQuit()
		{
			_isQuitting = true;
		}
		
		protected override void OnDisabled()
		{
			if (_isQuitting)
				return;
			
			var fx = Instantiate(FXPref, transform.position, UnityEngine.Quaternion.identity);
			fx.Play();
			base.OnDisabled();
		}
	}
}
