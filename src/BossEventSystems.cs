/// <summary>
/// Groups the boss-context event systems so they run as one feature.
/// </summary>
public sealed class BossEventSystems : Feature {
	
	public BossEventSystems(Contexts contexts) {
		Add(new BossActiveElementEventSystem(contexts));
	}
}
