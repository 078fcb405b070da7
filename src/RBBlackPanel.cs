/*
 * Acts as a transition page: once shown, it waits one frame, releases SceneSectionManager's
 * sections and then loads the "RotationEmpty" scene.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class RBBlackPanel : UIBoxBase
{
    protected override void OnCreate() 
	{
		base.OnCreate ();
	}

	protected override void OnShow()
	{
		base.OnShow ();
        StartCoroutine(ReleaseAndLoad());
    }
	
	protected override void OnHide()
	{
		base.OnHide ();
	}
    IEnumerator ReleaseAndLoad()
    {
        yield return 0;
        SceneSectionManager.Instance.Release();
        Application.LoadLevel("RotationEmpty");
    }
}
