/*
 * Gives a component a string id built from its scene name and a new GUID, generated when the
 * component is reset in the editor. Duplicating, pasting or dragging it in the editor reports it
 * to UniqueIdEvents.OnCreated.
 */
using UnityEngine;
using CodeBase.Infrastructure.Identifiers;

namespace Infrastructure.Identifiers
{
  public class UniqueId : MonoBehaviour
  {
    public string Id;

    private void OnValidate()
    {
      Event e = Event.current;
      // Event.current is null when validation is not driven by a GUI event, so those validations
      // report nothing.
      if (e == null)
        return;

      if (e.type == EventType.ExecuteCommand && e.commandName == "Duplicate")
        UniqueIdEvents.OnCreated(this);

      if (e.type == EventType.ExecuteCommand && e.commandName == "Paste")
        UniqueIdEvents.OnCreated(this);


      if (e.type == EventType.DragPerform)
        UniqueIdEvents.OnCreated(this);
    }

    public bool Unset => string.IsNullOrEmpty(Id);

    public void GenerateNewId()
    {
      Id = gameObject.scene.name + "_" + System.Guid.NewGuid();
    }

    private void Reset()
    {
      GenerateNewId();
    }
  }
}
