using UnityEngine;

//====================== PointLineBase ======================
public class PointLineBase : PointBase {

}
