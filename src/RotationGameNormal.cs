/*
 * Draws editor gizmos for a path and the normal points that go with it. Both point sets come from
 * the active children of two child transforms named by roadPointsName and normalpointsName, read
 * as world positions. The lists are cached and filled again only while they are empty. Turning
 * Refresh off clears them for a single rebuild on the next draw. Each road point is drawn as a
 * solid sphere and each normal point as a wire sphere, with each set joined in order. A ray is
 * then drawn from each road point, pointing away from the normal point at the same index.
 */
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计算RotationGame路径上的点与法线角度，在编辑器模式下获取到的Normal坐标尽可能不要修改
/// </summary>
public class RotationGameNormal : MonoBehaviour {
    /// <summary>
    /// 路径的点列表
    /// </summary>
    private List<Vector3> roadpoints;
    /// <summary>
    /// 法线的点列表
    /// </summary>
    private List<Vector3> normalpoints;
    /// <summary>
    /// 是否更新点和法线
    /// </summary>
    public bool Refresh = false;

    /// <summary>
    /// 路径上的点的名字
    /// </summary>
    private static string roadPointsName = "roadpoints";
    /// <summary>
    /// 路径上的点的法线的点的名字
    /// </summary>
    private static string normalpointsName = "normalpoints";

    /// <summary>
    /// 在Editor绘制场景下显示路径、点与法线关系
    /// </summary>
    void OnDrawGizmos() {
        // Refresh acts as a one-shot trigger: when it is false, the lists are emptied so the
        // blocks below read the children again, and it is then set back to true so the rebuild
        // runs only once.
        if( Refresh == false ){
            if (roadpoints != null) {
                roadpoints.Clear();
            }
            if( normalpoints != null ){
                normalpoints.Clear();
            }

            Refresh = true;
        }

        if( roadpoints == null || roadpoints.Count == 0 ){

            if( roadpoints == null ){
                roadpoints = new List<Vector3>();
            }

            // This needs a child named roadpoints. Inactive children are skipped, so a road
            // point's index is its position among the active children only.
            Transform roadP = this.transform.Find( roadPointsName );

            for( int i = 0, max = roadP.childCount; i < max; i++ ){
                if( roadP.GetChild(i).gameObject.activeSelf == true ){
                    roadpoints.Add( roadP.GetChild(i).position );
                }
            }
        }

        // This is filled separately from the road points, so normal index i pairs with road index
        // i only if both parents have their active children in matching order.
        if( normalpoints == null || normalpoints.Count == 0 ){
            if( normalpoints == null ){
                normalpoints = new List<Vector3>();
            }
            Transform normalP = this.transform.Find( normalpointsName );
            for( int i = 0, max = normalP.childCount; i < max; i++ ){
                if( normalP.GetChild(i).gameObject.activeSelf == true ){
                    normalpoints.Add( normalP.GetChild(i).position );
                }
            }
        }

        #region draw node

        for (int i = 0; i < roadpoints.Count; i++) {
            Gizmos.DrawSphere(roadpoints[i], 0.1f);
        }

        #endregion

        #region draw line

        for (int i = 0; i < roadpoints.Count - 1; i++) {
            Gizmos.DrawLine(roadpoints[i], roadpoints[i + 1]);
        }

        #endregion

        #region draw normal nod

        for (int i = 0; i < normalpoints.Count; i++) {
            Gizmos.DrawWireSphere(normalpoints[i], 0.12f);
        }

        #endregion

        #region draw normal line

        for (int i = 0; i < normalpoints.Count - 1; i++) {
            Gizmos.DrawLine(normalpoints[i], normalpoints[i + 1]);
        }

        #endregion

        #region draw normal line (from node to outside)

        // The ray starts at the road point and points away from its normal point, with a fixed
        // length of 10. For example, road (0,0,0) and normal (0,-1,0) give a line to (0,10,0).
        // Road points with no normal at their index get no ray.
        for (int i = 0; i < roadpoints.Count; i++) {
            if (normalpoints.Count > i) {
                Gizmos.DrawLine(roadpoints[i], roadpoints[i] + (roadpoints[i] - normalpoints[i]).normalized * 10);
            }
        }

        #endregion

    }
}
