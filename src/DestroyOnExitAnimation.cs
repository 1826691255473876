/*
 * When the state holding this behaviour is entered, schedules the animated object's destruction
 * after one pass of that state's length.
 */
using UnityEngine;

public class DestroyOnExitAnimation : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.gameObject, stateInfo.length);
    }
}
