/*
 * Scrolls three groups of background layers by fixed offsets each frame and wraps each layer once
 * it passes the left edge. On enable it pushes this background's shadow rotation, shadow position
 * and footstep tone into DataCenter, then applies the shadow through ShadowScript. In the main
 * game scene the component disables itself in Start, so scrolling stops there, although OnEnable
 * has already run once.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
	public float shadowRotationX;
	public Vector3 shadowPosition;
	public Transform[] layerArray1;
	public Vector3 speed1;
	public float layerHalfWidth1;
	public Transform[]  layerArray2;
	public Vector3 speed2;
	public float layerHalfWidth2;
	public Transform[]  layerArray3;
	public Vector3 speed3;
	public float layerHalfWidth3;
	public ToneType footStep;

	void Start ()
	{
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == Utility.MainGameSceneName) {
			this.enabled = false;
		}
	}

	void OnEnable ()
	{
		DataCenter.Instance.ShadowRotationX = shadowRotationX;
		DataCenter.Instance.ShadowPosition = shadowPosition;
		ShadowScript.Instance.SetShadowRotation ();
		DataCenter.Instance.footStepSound = footStep;
	}

	void Update ()
	{
		LayerMove (this.layerArray1, this.speed1, this.layerHalfWidth1);
		LayerMove (this.layerArray2, this.speed2, this.layerHalfWidth2);
		LayerMove (this.layerArray3, this.speed3, this.layerHalfWidth3);
	}

	void LayerMove (Transform[] layerArray, Vector3 speed, float halfWidth)
	{
		for (int i = 0; i < layerArray.Length; i++) {
			Transform tf = layerArray [i];
			// The speed is added once per frame with no time scaling, so it is a distance per
			// frame.
			tf.localPosition += speed;
			// For example, with halfWidth 10, a layer at x -10.1 is moved to 9.9.
			if (tf.localPosition.x <= -halfWidth) {
				tf.localPosition += new Vector3 (2 * halfWidth, 0, 0);
			}
		}
	}
}
