using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds a serialized list of materials; Start does nothing.
/// </summary>
public class MaterialInterface : MonoBehaviour {

    //添加的材质接口;
    public List<Material> MaterList = new List<Material>();
	
	void Start ()
    {
        
	}

}
