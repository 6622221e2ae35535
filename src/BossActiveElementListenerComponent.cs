/*
 * Holds the listeners that the boss ActiveElement event system calls.
 */
using System.Collections.Generic;
using Entitas.CodeGeneration.Attributes;

[DontGenerate]
public sealed class BossActiveElementListenerComponent : Entitas.IComponent {
	public List<IBossActiveElementListener> value;
}
