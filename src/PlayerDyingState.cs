/*
 * Plays the player's death fall. Entry disables the collider and launches the body upward with a
 * random roll. Each physics step cancels spin and eases x toward zero.
 */
using UnityEngine;
using DG.Tweening;
using ByTheTale.StateMachine;

public class PlayerDyingState : State
{
    public PlayerControl3 playerControl => (PlayerControl3)machine;

    public override void Initialize()
    {
        base.Initialize();
    }

    public override void Enter()
    {
        base.Enter();
        playerControl.playerCollider.enabled = false;
        playerControl.rb.WakeUp();
        playerControl.rb.AddForce(Vector3.up * playerControl.jumpImpulse, ForceMode.Impulse);
        // DOTween turns the rigidbody about z to a random angle between 145 and 195 degrees over
        // 0.8 s with an OutQuad ease, so the player ends roughly upside down.
        playerControl.rb.DORotate(new Vector3(0, 0, Random.Range(145f, 195f)), 0.8f, RotateMode.Fast).SetEase(Ease.OutQuad);

    }

    public override void Execute()
    {
        base.Execute();
        
        if(playerControl.transform.position.y <= 0.4f)
        {
            Debug.Log("PlayerDyingState->Execute");
        }
    }

    public override void PhysicsExecute()
    {
        base.PhysicsExecute();

        playerControl.rb.angularVelocity = Vector3.zero;
        playerControl.rb.MovePosition(Vector3.Lerp(playerControl.rb.position, new Vector3(0, playerControl.rb.position.y, playerControl.rb.position.z), 10 * Time.fixedDeltaTime));
        
    }
}
