/*
 * Drives the player's jump. Entry fires the Jump trigger, applies an upward impulse of jumpImpulse
 * and plays the jump sound. Each physics step cancels spin and eases rotation back to upright.
 * Hitting a Platform- or Ground-tagged object sets isGrounded, and post-update then plays the
 * landing sound unless the player is dead.
 */
using UnityEngine;
using ByTheTale.StateMachine;

public class PlayerJumpingState : State
{
    public PlayerControl3 playerControl => (PlayerControl3)machine;

    public override void Initialize()
    {
        base.Initialize();
    }

    public override void Enter()
    {
        base.Enter();

        if(playerControl)
        {
            playerControl.animator.SetTrigger("Jump");
        }

        playerControl.rb.AddForce(Vector3.up * playerControl.jumpImpulse, ForceMode.Impulse);
        playerControl.jumpSound.Play();
    }

    public override void PostExecute()
    {
        base.PostExecute();

        if(playerControl.isDead)
        {
            Debug.Log("PlayerJumpingState->Execute : PlayerDyingState");
        }
        else if(playerControl.isGrounded)
        {
            Debug.Log("PlayerJumpingState->Execute : PlayerIdleState");
            playerControl.landingSound.Play();
        }
    }

    public override void PhysicsExecute()
    {
        playerControl.rb.angularVelocity = Vector3.zero;
        // With t = 10 * fixedDeltaTime, a 0.02 s physics step gives t = 0.2, so each step closes
        // roughly a fifth of the remaining tilt.
        playerControl.rb.rotation = Quaternion.Lerp(playerControl.rb.rotation, Quaternion.identity, 10 * Time.fixedDeltaTime);
    }

    public override void OnCollisionEnter(Collision other)
    {
        // Collisions after death are ignored, so they cannot set isGrounded.
        if(playerControl.isDead)
        {
            return;
        }
        
        if (other.gameObject.CompareTag("Platform"))
        {
            Platform plat = other.gameObject.GetComponent<Platform>();
            // Only a platform whose Touched flag is false is passed to LandPlatform.
            if (!plat.Touched)
            {
                GameManager.Instance.LandPlatform(plat);
            }
            Debug.Log("PlayerIdleState->OnCollisionEnter Platform & dead=" + playerControl.isDead);
            playerControl.isGrounded = true;

        }
        else if (other.gameObject.CompareTag("Ground"))
        {
            Debug.Log("PlayerIdleState->OnCollisionEnter Ground & dead=" + playerControl.isDead);
            playerControl.isGrounded = true;

        }
    }

    public override void Exit()
    {
        base.Exit();
    }
}
