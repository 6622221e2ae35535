/*
 * Notifies listeners whenever a game entity's ActiveElement component is added or replaced. The
 * collector gathers those entities between runs. Filter skips any that lost the value or have no
 * listener component. Execute passes the entity and the current value to each listener.
 */
using System.Collections.Generic;
using Entitas;
using CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill;

public sealed class GameActiveElementEventSystem : ReactiveSystem<GameEntity> {

	readonly List<IGameActiveElementListener> _listenerBuffer;

	public GameActiveElementEventSystem(Contexts contexts) : base(contexts.game) {
		_listenerBuffer = new List<IGameActiveElementListener>();
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		return context.CreateCollector(GameMatcher.ActiveElement);
	}

	protected override bool Filter(GameEntity entity) {
		return entity.hasActiveElement && entity.hasGameActiveElementListener;
	}

	protected override void Execute(List<GameEntity> entities) {
		foreach (var e in entities) {
			var component = e.activeElement;
			// The listener list is copied into a buffer first, so a callback can add or remove
			// listeners without breaking the iteration. The buffer is cleared before each entity.
			_listenerBuffer.Clear();
			_listenerBuffer.AddRange(e.gameActiveElementListener.value);
			foreach (var listener in _listenerBuffer) {
				listener.OnActiveElement(e, component.Value);
			}
		}
	}
}
