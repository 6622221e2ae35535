/*
 * Config asset listing profiles for primary stats, with a lookup by stat.
 */
namespace CodeBase.StaticData.Data
{
	using System;
	using global::Mechanics;
	using UnityEngine;

	[CreateAssetMenu(menuName = "Greedventory/Configs/PrimaryStatsConfig", fileName = "PrimaryStatsConfig")]
	public class PrimaryStatsConfig : ScriptableObject
	{
		/// <summary>
		/// Starts as an empty array so the lookup works on a fresh asset without a null check.
		/// </summary>
		public global::Data.Stats.PrimaryStatProfile[] primaryStatProfiles = Array.Empty<global::Data.Stats.PrimaryStatProfile>();

		/// <summary>
		/// Linear search that returns the first profile for the stat, so with duplicates the
		/// earlier one wins; returns null when none matches.
		/// </summary>
		public global::Data.Stats.PrimaryStatProfile Profile(StatsMain primaryStat)
		{
			foreach (global::Data.Stats.PrimaryStatProfile profile in primaryStatProfiles)
				if (profile.PrimaryStat == primaryStat) 
					return profile;

			return null;
		}

		/// <summary>
		/// A stat counts as primary only if some profile names it.
		/// </summary>
		public bool IsPrimaryStat(StatsMain stat) => Profile(stat) != null;
	}
}
