/*
 * Holds two public CameraShake references and has no behaviour of its own.
 */
using UnityEngine;

public class HangCameraShake : MonoBehaviour {

	public CameraShake pCameraShakeY;
	public CameraShake pCameraShakeX;
}
