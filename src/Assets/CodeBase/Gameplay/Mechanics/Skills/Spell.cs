/*
 * The base for all spells. It holds the serialized prototype id, name and level, and it creates
 * the spell's entity. Initialize records the caster and creates a spell entity carrying the
 * producer and a back-reference to this spell. Subclasses extend Initialize and CleanUp and supply
 * DisplayEffectIcon.
 */
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Skills
{
  public abstract class Spell
  {
    /// <summary>
    /// Added to PrototypeId to form ICooldownable.TypeId in ActiveSpell and VibranceSpell.
    /// </summary>
    protected const int CooldownableTypeIdOffset = 100000;
    
    [HideInInspector]
    [SerializeField] 
    private int _prototypeId;
    
    [SerializeField] 
    private string _name;
    
    [SerializeField] 
    [HideInInspector] 
    private int _level = 1;

    /// <summary>
    /// Set and checked by subclasses; ActiveSpell and TargetingSpell use it to skip a second
    /// Initialize.
    /// </summary>
    protected bool Initialized;
    
    [HideInInspector] 
    public GameEntity SpellEntity;

    public int PrototypeId
    {
      get => _prototypeId;
      set => _prototypeId = value;
    }

    public string Name
    {
      get => _name;
      set => _name = value;
    }
    
    public int Level { get => _level; set => _level = value; }
    
    public virtual Sprite DisplayEffectIcon => null;

    public IAffectable Caster { get; set; }

    public Spell() => Level = 1;

    public virtual void Initialize(IAffectable caster)
    {
      Caster = caster;
      // Each call creates a fresh entity, so subclasses guard against repeated calls where needed.
      SpellEntity = Entitas.CreateEntity.AsSpell()
        .ReplaceProducer(caster)
        .ReplaceSpell(this);
    }

    public virtual void CleanUp()
    {
    }
  }
}
