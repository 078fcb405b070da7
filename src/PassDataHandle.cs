// DL chapter progress (PassInfo: progress per chapter, index 0 the first), saved through LocalDataBase.
using System;
using System.Collections.Generic;

[Serializable]
public class PassDataHandle : LocalDataBase<PassDataHandle>
{
	public List<int> PassInfo = new List<int>() { 0, 0 };
}
