/*
 * On entry, stops the player's rigidbody, makes it kinematic, moves it to height 0.1 at the origin
 * and fires the Dead animator trigger.
 */
using UnityEngine;
using ByTheTale.StateMachine;

public class PlayerDeadState : State
{
    public PlayerControl3 playerControl => (PlayerControl3)machine;

    public override void Enter()
    {
        base.Enter();
        playerControl.rb.velocity = Vector3.zero;
        playerControl.rb.isKinematic = true;
        playerControl.rb.MovePosition(new Vector3(0, 0.1f, 0));
        playerControl.animator.ResetTrigger("Dead");
        playerControl.animator.SetTrigger("Dead");
    }
}
