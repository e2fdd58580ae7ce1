/*
 * Runs the fighter-selection screen. Create instantiates it under "ui_root", stretches its
 * RectTransform to its anchors and calls Init with the close callback before Start runs. Start
 * builds one portrait button per sprite, previews the saved player and wires the OK and back
 * buttons. Clicking a portrait swaps the preview for the prefab "player" plus that index. OK saves
 * the index and prepares the fighter; both buttons call the callback and destroy the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChoseGunfighterManager : MonoBehaviour
{
	public Sprite[] charactorPic;
	public GameObject headPortalPrefab;
	public Transform listTransform;
	public Transform selectFrameTransform;
	public Transform chractorRoot;
	public Button okButton;
	public Button backButton;

	private System.Action closeCallback;
	private int currentCharactorIndex;
	private PlayerController currentCharactor;

	public void Init (System.Action cb)
	{
		closeCallback = cb;
	}

	void Start ()
	{
		for (int i = 0; i < charactorPic.Length; i++) {
			GameObject head = Instantiate (headPortalPrefab);
			head.transform.SetParent (listTransform);
			head.transform.localPosition = Vector3.zero;
			head.transform.localScale = Vector3.one;
			CreateHeadPortal (head.transform, charactorPic [i], OnHeadPortalClick);
		}
		// At startup the saved fighter is previewed, but the selection frame is only placed by a
		// portrait click.
		OnHeadPortalClick (DataCenter.Instance.CurrentProfile.playerId);
		okButton.onClick.AddListener (delegate {
			DataCenter.Instance.CurrentProfile.SavePlayerId (currentCharactorIndex);
			// FirstPlaySet runs on the preview instance, which is destroyed with this screen on
			// the next line.
			currentCharactor.FirstPlaySet ();
			closeCallback.Invoke ();
			Destroy (gameObject);
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
		});
		backButton.onClick.AddListener (delegate {
			closeCallback.Invoke ();
			Destroy (gameObject);
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
		});
	}

	void CreateCharactor ()
	{
		
	}

	void OnHeadPortalClick (int index)
	{
		AudioManager.Instance.PlayTone (ToneType.ButtonClick);
		// Clicking the fighter already shown only plays the click sound.
		if (currentCharactorIndex == index && currentCharactor != null) {
			return;
		}
		if (currentCharactor != null) {
			// The old preview is destroyed before the new one is loaded, so only one preview
			// exists at a time.
			Destroy (currentCharactor.gameObject);		
			currentCharactor = null;
		}
		GameObject pf = Resources.Load ("prefab/player/player" + index) as GameObject;
		GameObject inst = Instantiate (pf);
		currentCharactor = inst.GetComponent<PlayerController> ();
		currentCharactor.ShowOnSelectCharactorUI ();
		currentCharactor.OnChoseGunFighter ();
		currentCharactor.transform.SetParent (chractorRoot);
		currentCharactor.transform.localPosition = Vector3.zero;
		currentCharactor.transform.localScale = Vector3.one;
		currentCharactorIndex = index;
		// Touch input is off so the preview cannot be controlled.
		currentCharactor.TouchEnable = false;
	}

	void CreateHeadPortal (Transform headPortal, Sprite spr, System.Action<int> clickCallback)
	{
		headPortal.Find ("pic").GetComponent<Image> ().sprite = spr;
		headPortal.GetComponent<Button> ().onClick.AddListener (delegate {
			// The index is the portrait's sibling position. The children of listTransform must
			// therefore line up with charactorPic and the numbered player prefabs, and any earlier
			// child shifts every index.
			clickCallback.Invoke (headPortal.GetSiblingIndex ());
			selectFrameTransform.gameObject.SetActive (true);
			// The frame is reparented onto the clicked portrait and scaled to 1.08, so it sits
			// just outside the picture.
			selectFrameTransform.SetParent (headPortal);
			selectFrameTransform.localPosition = Vector3.zero;
			selectFrameTransform.localScale = Vector3.one * 1.08f;
		});
	}

	public static void Create (System.Action closeCallback)
	{
		GameObject pf = Resources.Load ("prefab/ui/chose_gunfighter_ui") as GameObject;
		GameObject chooseUIObj = Instantiate (pf);
		ChoseGunfighterManager uiMgr = chooseUIObj.GetComponent<ChoseGunfighterManager> ();
		uiMgr.transform.SetParent (GameObject.FindGameObjectWithTag ("ui_root").transform);
		uiMgr.transform.localPosition = Vector3.zero;
		uiMgr.transform.localScale = Vector3.one;
		RectTransform rt = uiMgr.GetComponent<RectTransform> ();
		// Zero size and offsets make the rect match its anchors.
		rt.sizeDelta = Vector2.zero;
		rt.offsetMin = Vector2.zero;
		rt.offsetMax = Vector2.zero;
		uiMgr.Init (closeCallback);
	}
}
