/*
 * Keeps both fighters in view. Each frame it widens a tracked horizontal span from their body
 * extents, centres the camera on that span and pulls it back far enough for the span to fit. It
 * publishes the resulting distance in Utility.CameraDistance. The bottle-on-tree level instead
 * fixes the camera at z -30 and skips tracking.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	public static CameraManager Instance;

	private Camera mainCamera;
	private PlayerController pController;
	private PlayerController eController;
	private float distanceFactor;
	private Vector3 startPosition;
	/// <summary>
	/// These start at the opposite extremes so the first Update adopts real values; after that the
	/// span only widens.
	/// </summary>
	private float maxPositionX = float.MinValue;
	private float minPositionX = float.MaxValue;

	private static float charactorShift = 2.0f;


	void Awake ()
	{
		Instance = this;
	}

	void OnDestroy ()
	{
		Instance = null;
	}

	void Start ()
	{
		this.mainCamera = GetComponent<Camera> ();
		this.pController = DataCenter.Instance.playerController;
		this.eController = DataCenter.Instance.enemyController;
		this.startPosition = this.mainCamera.transform.position;
		Utility.CameraDistance = Mathf.Abs (this.startPosition.z);
		// This is half the visible width per unit of distance, tan(vertical FOV / 2) × aspect; PI
		// × fov / 360 is that half-angle in radians.
		distanceFactor = Mathf.Tan (Mathf.PI * this.mainCamera.fieldOfView / 360) * this.mainCamera.aspect;
		if (MainGameUIManager.Instance.LevelType == LevelType.ShootTheBottleOnTree) {
			this.mainCamera.transform.position = new Vector3 (0, 0, -30);
			Utility.CameraDistance = Mathf.Abs (this.mainCamera.transform.position.z);
		}
	}

	void Update ()
	{
		if (MainGameUIManager.Instance.LevelType == LevelType.ShootTheBottleOnTree) {
			return;
		}
		// Each side gets a margin of charactorShift (2 units).
		float pPosition = this.pController.GetMaxBodyPosition () - charactorShift;
		float ePosition = this.eController.GetMaxBodyPosition () + charactorShift;
		maxPositionX = maxPositionX < ePosition ? ePosition : maxPositionX;
		minPositionX = minPositionX > pPosition ? pPosition : minPositionX;
		float centerX = (minPositionX + maxPositionX) / 2;
		float centerY = startPosition.y;
		// For example, with a span of -6 to 6 and a distanceFactor of 1.0, the camera sits at z
		// -6.
		float z = (maxPositionX - minPositionX) / 2.0f / distanceFactor;

		// Lerp clamps t to 1, so once Time.time reaches one second the camera jumps straight to
		// its target each frame.
		this.mainCamera.transform.position = Vector3.Lerp (this.mainCamera.transform.position, new Vector3 (centerX, centerY, -z), Time.time);
		Utility.CameraDistance = Mathf.Abs (this.mainCamera.transform.position.z);
	}

	Vector3 ScreenToWorld (Vector3 tAxis)
	{
		// Screen points are converted at a fixed depth of 10 units.
		tAxis.z = 10.0f;
		Vector3 worldPos = this.mainCamera.ScreenToWorldPoint (tAxis);
		return worldPos;
	}
}
