/// <summary>
/// Flag contract: isHeroWeaponFx is read and set as a bool.
/// </summary>
public interface IHeroWeaponFxEntity
{
    bool isHeroWeaponFx { get; set; }
}
