/*
 * Notifies listeners whenever a boss entity's ActiveElement component is added or replaced. The
 * collector gathers those entities between runs. Filter drops any that lost the value or have no
 * listener component. Execute then calls each registered listener with the entity and the new
 * value.
 */
using System.Collections.Generic;
using Entitas;
using CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill;

public sealed class BossActiveElementEventSystem : ReactiveSystem<BossEntity> {

	readonly List<IBossActiveElementListener> _listenerBuffer;

	public BossActiveElementEventSystem(Contexts contexts) : base(contexts.boss) {
		_listenerBuffer = new List<IBossActiveElementListener>();
	}

	protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) {
		return context.CreateCollector(BossMatcher.ActiveElement);
	}

	protected override bool Filter(BossEntity entity) {
		return entity.hasActiveElement && entity.hasBossActiveElementListener;
	}

	protected override void Execute(List<BossEntity> entities) {
		foreach (var e in entities) {
			var component = e.activeElement;
			// The listeners are copied into a buffer first, so a callback can add or remove
			// listeners without breaking the loop below. The buffer is reused across entities to
			// avoid allocating each time.
			_listenerBuffer.Clear();
			_listenerBuffer.AddRange(e.bossActiveElementListener.value);
			foreach (var listener in _listenerBuffer) {
				listener.OnActiveElement(e, component.Value);
			}
		}
	}
}
