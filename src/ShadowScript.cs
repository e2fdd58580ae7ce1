/*
 * Renders ShadowCamera into a 1370×768 RenderTexture and shows it on the map RawImage as a shadow
 * layer. SetShadowRotation applies the rotation and position that BackgroundManager stores in
 * DataCenter. OnDestroy releases the texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowScript : MonoBehaviour
{
	public static ShadowScript Instance;
	public Camera ShadowCamera;
	public GameObject map;
	private RawImage rawImage;
	private RenderTexture mTex;

	void OnDestroy ()
	{
		Instance = null;
		Destroy (mTex);
	}

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		ShadowCamera.enabled = true;
		mTex = new RenderTexture (1370, 768, 0);
		mTex.name = "Shadow" + GetInstanceID ();
		ShadowCamera.targetTexture = mTex;
		map.SetActive (true);
		map.transform.position = new Vector3 (0, -3, 0);
		rawImage = map.GetComponent<RawImage> ();
		transform.localRotation = Quaternion.Euler (new Vector3 (5.2f, 180, 180));
	}

	public LayerMask GetLayerMask (int layer)
	{
		LayerMask ret = 0;
		// Masking with 31 keeps the shift within 0–31; for example, layer 8 gives 256.
		ret = ret | (1 << (layer & 31));
		return ret;
	}

	void Update ()
	{
		rawImage.texture = mTex;
	}

	public void SetShadowRotation ()
	{
		map.transform.localRotation = Quaternion.Euler (new Vector3 (DataCenter.Instance.ShadowRotationX, 180, 180));
		// Only x and y come from DataCenter; local z is fixed at 31.
		map.transform.localPosition = new Vector3 (DataCenter.Instance.ShadowPosition.x, DataCenter.Instance.ShadowPosition.y, 31);
	}
}
