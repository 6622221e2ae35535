/*
 * Maps each Bonus grade to a fraction, rising from 0.003 at E to 0.011 at S, and returns 0 for any
 * other value.
 */
namespace CodeBase.Gameplay.Mechanics.Items
{
    public class BonusValues
    {
        public float Percent(Bonus bonus) => bonus switch
        {
            Bonus.E => 0.003f,
            Bonus.D => 0.004f,
            Bonus.C => 0.0055f,
            Bonus.B => 0.007f,
            Bonus.A => 0.0085f,
            Bonus.S => 0.011f,
            _ => 0
        };
    }
}
