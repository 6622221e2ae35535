/*
 * Dialog step data naming an effect type, with an optional value left null by the constructor.
 */
using Assets.CodeBase.StaticData.EntityIds;

namespace Assets.CodeBase.Gameplay.Dialogs.StageDialogs
{
    public class DialogEffect
    {
        public EffectTypeId EffectTypeId;
        public float? EffectValue;

        public DialogEffect(EffectTypeId effectTypeId)
        {
            EffectTypeId = effectTypeId;
        }
    }
}
