/*
 * Create loads the dialog prefab, instantiates it under the object tagged "ui_root" at local
 * origin and unit scale, and calls Init. Init wires both buttons to play a click tone; ok then
 * quits the application and cancel destroys the dialog. Each Init call adds listeners again, so it
 * must run once per dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitGameConfirmUIManager : MonoBehaviour
{
    public Button okButton;
    public Button cancelButton;

    public void Init()
    {
        okButton.onClick.AddListener(delegate {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            Application.Quit();
        });
        cancelButton.onClick.AddListener(delegate {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            Destroy(gameObject);
        });
    }

    public static QuitGameConfirmUIManager Create()
    {
        GameObject prefab = Resources.Load("prefab/ui/quit_game_confirm_ui") as GameObject;
        GameObject quitGameConfirmUI = Instantiate(prefab);
        QuitGameConfirmUIManager uiManager = quitGameConfirmUI.GetComponent<QuitGameConfirmUIManager>();
        uiManager.transform.SetParent(GameObject.FindGameObjectWithTag("ui_root").transform);
        uiManager.transform.localPosition = Vector3.zero;
        uiManager.transform.localScale = Vector3.one;
        uiManager.Init();
        return uiManager;
    }
}
