/*
 * Hero input commands with explicit int values 0 to 12. Most actions come as start/stop or
 * bring/hide pairs, and Null is 0, the default.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public enum HeroCommandId : int
    {
        Null = 0,
        MoveForward = 1,
		MoveBack = 2,
		
		FastAttack = 3,
        StopFastAttack = 4,
        
        ChargeAttack = 5,
		ReleaseChargeAttack = 6,
		
		UseTargeting = 7,
		
        StartDefenceMode = 8,
        StopDefenceMode = 9,
        
        BringShield = 10,
        HideShield = 11,
        
        Dodge = 12,
    }
}
