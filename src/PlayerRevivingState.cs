/*
 * Revives the player. Entry clears isDead and isGrounded, fires Revive and starts a coroutine on
 * the player. After about 0.4 s that coroutine fires Jump, re-enables the collider, makes the body
 * non-kinematic and applies the jump impulse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ByTheTale.StateMachine;

public class PlayerRevivingState : State
{
    public PlayerControl3 playerControl => (PlayerControl3)machine;

    public override void Enter()
    {
        base.Enter();

        playerControl.isDead = false;
        playerControl.isGrounded = false;

        // 1. Animação de reviver
        playerControl.animator.SetTrigger("Revive");

        // 2. Esperar 0.4s antes do impulso de pular
        playerControl.StartCoroutine(ReviveJumpDelayCoroutine());
    }

    private IEnumerator ReviveJumpDelayCoroutine()
    {
        float time = 0.4f;
        // The countdown subtracts scaled frame time, so with timeScale 0 the loop never ends and
        // the jump never launches.
        while(time > 0)
        {
            time -= Time.deltaTime;
            yield return null;
        }

        LaunchReviveJump();
    }

    private void LaunchReviveJump()
    {
        playerControl.animator.SetTrigger("Jump");

        playerControl.playerCollider.enabled = true;
        playerControl.rb.isKinematic = false;

        playerControl.rb.WakeUp();
        playerControl.rb.AddForce(Vector3.up * playerControl.jumpImpulse, ForceMode.Impulse);
    }

    public override void PhysicsExecute()
    {
        base.PhysicsExecute();
        playerControl.rb.angularVelocity = Vector3.zero;
    }

}
