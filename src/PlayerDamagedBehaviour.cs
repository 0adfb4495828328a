/*
 * On entering its state, clears PlayerHealthManager.damaged and the Damaged animator bool, which
 * LateUpdate would otherwise set back.
 */
using UnityEngine;

public class PlayerDamagedBehaviour : StateMachineBehaviour
{

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.GetComponent<PlayerHealthManager>().damaged = false;
        animator.SetBool(PlayerAnimTag.Damaged, false);
    }

}
