// The game's plain singleton: Instance makes one T on first use.
public class SingletonNoMono<T> where T : class, new()
{
	static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
				mInstance = new T();
			return mInstance;
		}
	}
}
