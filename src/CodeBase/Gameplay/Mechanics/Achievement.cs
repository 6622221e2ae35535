/*
 * Data for one achievement: a prototype id, an icon, a localized name and description that plain
 * strings can override, and a Value that defaults to 1.
 */
using UnityEngine;

namespace CodeBase.Gameplay.Mechanics
{
  public class Achievement
  {
    [SerializeField]
    [HideInInspector]
    private int _prototypeId;

    [SerializeField]
    private Sprite _icon;

    public I2.Loc.LocalizedString NameLocalized;
    [SerializeField]
    private string _overrideName;
    public I2.Loc.LocalizedString DescriptionLocalized;
    [SerializeField]
    private string _overrideDescription;
    public int Value = 1;

    public int PrototypeId
    {
      get => _prototypeId;
      set => _prototypeId = value;
    }

    public Sprite Icon
    {
      get => _icon;
      set => _icon = value;
    }

    public string Name
    {
      // A non-null override wins; otherwise the localized string is converted to text. Setting the
      // property writes only the override, and the same holds for Description.
      get => _overrideName ?? NameLocalized;
      set => _overrideName = value;
    }

    public string Description
    {
      get => _overrideDescription ?? DescriptionLocalized;
      set => _overrideDescription = value;
    }
  }
}
