using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty placeholder behaviour with no logic.
/// </summary>
public class CMBeginBuyPanel : MonoBehaviour
{
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    
}
