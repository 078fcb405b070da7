/*
 * Draws editor gizmos that join this object's children in child order and put a sphere on each
 * one. The children's localPosition values are cached on the first draw and passed to Gizmos
 * unchanged.
 */
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

public class RotationGamePoints : MonoBehaviour {
    /// <summary>
    /// 记录编辑器点坐标
    /// </summary>
    private List<Vector3> V3List = new List<Vector3>();

    void OnDrawGizmos() {

        if (V3List == null) {
            V3List = new List<Vector3>();
        }

        // The list is filled only while it is empty, so children moved later are not redrawn in
        // their new place.
        if (V3List.Count == 0) {
            for (int i = 0, max = this.transform.childCount; i < max; i++) {
                V3List.Add(this.transform.GetChild(i).localPosition);
            }
        }

        #region 画线

        for (int i = 0; i < V3List.Count - 1; i++) {
            Gizmos.DrawLine(V3List[i], V3List[i + 1]);
        }

        #endregion

        #region 画节点

        for (int i = 0; i < V3List.Count; i++) {
            Gizmos.DrawSphere(V3List[i], 0.1f);
        }
        #endregion
    }
}
