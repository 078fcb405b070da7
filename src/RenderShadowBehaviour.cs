/*
 * Forwards Unity's post-render callback to the RenderShadow given through SetRenderShadow, and
 * does nothing until one is set.
 */
using System.Security.Cryptography;
using UnityEngine;

public class RenderShadowBehaviour : MonoBehaviour {

    private RenderShadow mRenderShadow = null;

    public void SetRenderShadow( RenderShadow rs ){
        mRenderShadow = rs;
    }

    public void OnPostRender(){
        if( mRenderShadow == null ){
            return;
        }

        mRenderShadow.OnPostRender();
    }

}
