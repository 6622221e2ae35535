/// <summary>
/// Groups the game-context event systems so they run as one feature.
/// </summary>
public sealed class GameEventSystems : Feature {
	
	public GameEventSystems(Contexts contexts) {
		Add(new GameActiveElementEventSystem(contexts));
	}
}
