/*
 * Enum of blow-up variants; Default is zero, NoBlowUp is the last value.
 */
namespace CodeBase.View.Controllers.Enemies.Death
{
    public enum BlowUpType
    {
        Default,
        Green,
        Brown,
        Custom,
        NoBlowUp,
    }
}
