// The game's plain object base: Destroy runs OnDestroy.
public class ObjectBase
{
	public void Destroy() { OnDestroy(); }

	protected virtual void OnDestroy() { }
}
