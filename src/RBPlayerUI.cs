/*
 * Colours and spins a ball and a road. On Awake it picks a random starting hue, applies it to both
 * shared materials and publishes it to RBPlayerDataGameData.Hue. Each frame it turns the ball
 * about X and, once more than MaxTime seconds have built up, moves the hue on one degree, wrapping
 * at 360.
 */
using UnityEngine;

public class RBPlayerUI : MonoBehaviour
{
    private Transform Ball;   
    private Transform Road;
    #region Material
    private Material BallMaterial;
    private Material RoadMaterial;
    #endregion
    private float CurTime = 0;
    private float CurHue = 0;
    private Vector3 BallSelfRot = new Vector3(100, 0, 0);
    private float MaxTime = 0.5f;

    void Awake()
    {
        Ball = this.transform.Find("Ball");
        Road = this.transform.Find("Road");
        #region 得到材质球
        // These are shared materials, so the colour changes reach every renderer that uses them.
        BallMaterial = Ball.GetComponent<MeshRenderer>().sharedMaterial;
        RoadMaterial = Road.GetComponent<MeshRenderer>().sharedMaterial;
        #endregion

        // The integer overload of Random.Range excludes its upper bound, so the hue starts between
        // 0 and 359.
        CurHue = Random.Range(0, 360);                  //变换球体颜色
        UpdateBallMaterial();
        UpdateRoadMaterial();
        RBPlayerDataGameData.Instance.Hue = CurHue;
    }

    void Update()
    {
        Ball.Rotate(BallSelfRot * Time.deltaTime);

        // The frame that resets the timer adds no deltaTime, so one step takes a little over 0.5 s
        // and a full cycle about 180 s.
        if (CurTime > MaxTime)
        {
            CurTime = 0;
            CurHue++;
            if (CurHue >= 360)
            {
                CurHue = 0;
            }
            RBPlayerDataGameData.Instance.Hue = CurHue;
            UpdateBallMaterial();
            UpdateRoadMaterial();
        }
        else
        {
            CurTime += Time.deltaTime;
        }
    }

    private void UpdateBallMaterial()
    {
        if (BallMaterial != null)
        {
            // Dividing by 360 maps degrees to Unity's 0–1 hue; 180 gives 0.5.
            BallMaterial.SetColor("_Color", Color.HSVToRGB(CurHue / 360, 0.73f, 1));
        }
    }

    private void UpdateRoadMaterial()
    {
        if (RoadMaterial != null)
        {
            RoadMaterial.SetColor("_Color", Color.HSVToRGB(CurHue / 360, 0.73f, 1));
        }
    }
}
