/*
 * Settles a ragdoll when it lands. When the live body hits anything, its hip plays a fall sound
 * and wakes the back arm. On ground contact, FreezeHip runs after 0.2 seconds to pin the hip and
 * narrow the body and head joint limits toward the side the body leans. DeFreenzeHip releases
 * both.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HipComponent : BodyComponent
{
    //当撞击到候自由约束并且还原
    void OnCollisionEnter2D(Collision2D collider)
    {
        if (playerController.IsDead == true) return;

        AudioManager.Instance.PlayTone(ToneType.bodyfall);

        if (collider.transform.gameObject.layer == LayerMask.NameToLayer("ground"))
        {
            Invoke("FreezeHip", 0.2f);
        }
        playerController.backArmController.SetActive(); 
    }

    void FreezeHip()
    {
        float eular = playerController.bodyComponent.transform.rotation.eulerAngles.z;

        rgdbody2D.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        
        // Euler z lies in [0, 360), so a value above 180 is a negative tilt; e.g. 350, a tilt of
        // -10, uses the positive limits.
        if(eular > 180f)
        {
            JointAngleLimits2D jal = new JointAngleLimits2D();
            jal.max = 40;
            jal.min = 30;
            playerController.bodyJoint.limits = jal;
            // jal is a struct copied on assignment, so changing it here leaves bodyJoint's limits
            // as they were set.
            jal.max = 30;
            jal.min = 25;
            playerController.headJoint.limits = jal;
        }
        else
        {
            JointAngleLimits2D jal = new JointAngleLimits2D();
            jal.max = -30;
            jal.min = -40;
            playerController.bodyJoint.limits = jal;

            jal.max = -25;
            jal.min = -30;
            playerController.headJoint.limits = jal;
        }
    }
    public void DeFreenzeHip()
    {
        JointAngleLimits2D jalb = new JointAngleLimits2D();

        rgdbody2D.constraints = RigidbodyConstraints2D.None;
        jalb.min = -30;
        jalb.max = 30;
        playerController.bodyJoint.limits = jalb;

        JointAngleLimits2D jal = new JointAngleLimits2D();
        jal.min = -40;
        jal.max = 40;
        playerController.headJoint.limits = jal;
    }
}
