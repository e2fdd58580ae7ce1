/*
 * Shows the bonus-level start panel. Create loads the prefab, parents it under the object tagged
 * "ui_root", resets its local position and scale, then calls Init. Init fills the round number and
 * detail text and wires the start button to the given callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusLevelStartUIManager : MonoBehaviour
{
	public Text bonusLevelNumberText;
	public Text bonusLevelDetailText;
	public Button startButton;

	public void Init (LevelType levelType, string details, System.Action callback)
	{
		// Addition runs before concatenation, so round 3 is shown as "4".
		bonusLevelNumberText.text = DataCenter.Instance.CurrentProfile.round + 1 + string.Empty;
		bonusLevelDetailText.text = details;
		// Each Init call adds another listener.
		startButton.onClick.AddListener (delegate {
			callback.Invoke ();
			return;
		});
	}

	public static BonusLevelStartUIManager Create (LevelType levelType, string details, System.Action callback)
	{
		GameObject prefab = Resources.Load ("prefab/ui/bonus_start_ui") as GameObject;
		GameObject bonusLevelStartUI = Instantiate (prefab);
		BonusLevelStartUIManager uiManager = bonusLevelStartUI.GetComponent<BonusLevelStartUIManager> ();
		uiManager.transform.SetParent (GameObject.FindGameObjectWithTag ("ui_root").transform);
		uiManager.transform.localPosition = Vector3.zero;
		uiManager.transform.localScale = Vector3.one;
		uiManager.Init (levelType, details, callback);
		return uiManager;
	}
}
