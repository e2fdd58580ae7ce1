/*
 * Exposes FootStep, which plays the footstep tone configured in DataCenter.
 */
using UnityEngine;

public class PlayerAnimatorHelper : MonoBehaviour
{

    public void FootStep()
    {
        AudioManager.Instance.PlayTone(DataCenter.Instance.footStepSound);
    }
}
