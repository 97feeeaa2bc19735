/*
 * Handles the player standing still. Entry fires Land and asks the game manager to enable
 * title-screen interactivity. While the game is playing, each post-update ends the game on a tilt
 * past deathAngle, or clears isGrounded on a Space press or left click.
 */
using UnityEngine;
using ByTheTale.StateMachine;

public class PlayerIdleState : State
{
    public PlayerControl3 playerControl => (PlayerControl3)machine;

    public override void Initialize()
    {
        base.Initialize();
    }

    public override void Enter()
    {
        base.Enter();
        playerControl.animator.SetTrigger("Land");
        GameManager.Instance.TryEnableInteractivityOnTitleScreen();
    }

    public override void PostExecute()
    {
        base.PostExecute();
        if(playerControl.isDead)
        {
            Debug.Log("PlayerIdleState > Execute : PlayerDyingState");
        }

        // Outside the playing state neither the tilt check nor the jump input runs.
        if(!GameManager.Instance.IsCurrentState<GameStatePlaying>())
        {
            return;
        }

        // Check Player angle
        if (Vector3.Angle(Vector3.up, playerControl.transform.up) > playerControl.deathAngle)
        {
            playerControl.isDead = true;
            GameManager.Instance.GameOver("FromAngle");
        }
        else if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            Debug.Log("PlayerIdleState->Execute");
            playerControl.isGrounded = false;
        }   
    }
}
