// The game's parameter bag passed to scene loads and coroutines.
using System.Collections.Generic;

public class ParamTable
{
	Dictionary<string, string> mStrings = new Dictionary<string, string>();

	public void SetString(string key, string value) { mStrings[key] = value; }

	public string GetString(string key)
	{
		string value;
		return mStrings.TryGetValue(key, out value) ? value : null;
	}
}
