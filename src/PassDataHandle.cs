using System;
using System.Collections.Generic;

/// <summary>
/// Progress per chapter, index 0 the first.
/// </summary>
[Serializable]
public class PassDataHandle : LocalDataBase<PassDataHandle>
{
	public List<int> PassInfo = new List<int>() { 0, 0 };
}
