/*
 * Contract for objects that accept a list of NodeCustomData entries through one setter call.
 */
using System.Collections.Generic;
using Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;

namespace CodeBase.View.Components.BossStuff
{
	public interface INodeCustomDataReceiver
	{
		void SetNodeCustomData(List<NodeCustomData> customData);
	}
}
