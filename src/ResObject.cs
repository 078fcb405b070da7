// The game's loaded resource handle.
public class ResObject
{
	public virtual void Destroy() { }
}
