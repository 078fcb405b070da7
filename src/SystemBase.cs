// The game's system base: GameInterface initialises, updates and notifies every system.
public class SystemBase
{
	/// <summary>
	/// Each public entry forwards to its protected hook; SystemInit calls OnInit and then
	/// OnSystemInit, in that order.
	/// </summary>
	public void SystemInit() { OnInit(); OnSystemInit(); }
	public void SystemUpdate(float deltaTime) { OnSystemUpdate(deltaTime); }
	public void SystemLevelWasLoaded(int levelId) { OnSystemLevelWasLoaded(levelId); }
	public void SystemLevelGoingUnload() { OnSystemLevelGoingUnload(); }
	public void SystemDestroy() { OnSystemDestroy(); }

	/// <summary>
	/// The hooks do nothing by default, so a subclass overrides only those it needs.
	/// </summary>
	protected virtual void OnInit() { }
	protected virtual void OnSystemInit() { }
	protected virtual void OnSystemUpdate(float deltaTime) { }
	protected virtual void OnSystemLevelWasLoaded(int levelId) { }
	protected virtual void OnSystemLevelGoingUnload() { }
	protected virtual void OnSystemDestroy() { }
}
