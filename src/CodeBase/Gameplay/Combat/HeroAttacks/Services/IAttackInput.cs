/*
 * Hero attack input state: events for charging, charge release, and fast-attack start and stop,
 * plus the cursor position, the current attack position, the last fast-attack time and a
 * riposte-check flag for the next move.
 */
using System;
using UnityEngine;

namespace CodeBase.Gameplay.Combat.HeroAttacks.Services
{
	public interface IAttackInput
	{
		event Action OnCharging;
		event Action OnChargeReleased;
		event Action OnFastAttackStart;
		event Action OnFastAttackStop;

		Vector3 CursorWorldPosition { get; }
		Vector3 ActiveAttackPosition { get; set; }
		
		float LastFastAttackTime { get; set; }
		bool CheckForRiposteForNextMove { get; set; }

		void ReportCharging();
		void ReportChargeReleased();
		void Reset();
		void ProcessFastAttackStart();
		void ProcessFastAttackStop();
		void SetCursorPositionAsAttackPosition();
	}
}
