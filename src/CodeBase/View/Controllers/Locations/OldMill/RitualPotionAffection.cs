/*
 * Pairs a ritual participant with an effect type and compares pairs by value, so hash sets can
 * match recorded pairs against the configured correct ones.
 */
using System;
using Assets.CodeBase.StaticData.EntityIds;

namespace CodeBase.View.Controllers.Locations.OldMill
{
  [Serializable]
  public class RitualPotionAffection : IEquatable<RitualPotionAffection> {
    public LibraryRitualParticipant Participant;
    public EffectTypeId EffectTypeId;

    public RitualPotionAffection() { }

    public RitualPotionAffection(LibraryRitualParticipant participant, EffectTypeId effectTypeId) {
      Participant = participant;
      EffectTypeId = effectTypeId;
    }

    public bool Equals(RitualPotionAffection other)
    {
      if (other is null) {
        return false;
      }

      if (ReferenceEquals(this, other)) {
        return true;
      }

      return Participant == other.Participant && EffectTypeId == other.EffectTypeId;
    }

    public override bool Equals(object obj)
    {
      if (obj is null) {
        return false;
      }

      if (ReferenceEquals(this, obj)) {
        return true;
      }

      // The exact type check means an instance of a derived type never equals this one.
      if (obj.GetType() != GetType()) {
        return false;
      }

      return Equals((RitualPotionAffection) obj);
    }

    public override int GetHashCode()
    {
      unchecked {
        // Overflow wraps inside unchecked; for example, a participant value of 2 and an effect
        // value of 5 give 794 ^ 5 = 799.
        return ((int) Participant*397) ^ (int) EffectTypeId;
      }
    }

    public static bool operator ==(RitualPotionAffection left, RitualPotionAffection right)
    {
      // The static object.Equals handles null operands before calling the override, so two nulls
      // compare equal.
      return Equals(left, right);
    }

    public static bool operator !=(RitualPotionAffection left, RitualPotionAffection right)
    {
      return !Equals(left, right);
    }
  }
}
