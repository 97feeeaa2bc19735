/*
 * Runs idle, jumping and coin-collecting behaviour inside one state. It keeps a sub-state in
 * _currentState and routes Execute, PhysicsExecute and OnCollisionEnter to per-sub-state handlers.
 * Enter starts in Idle. Input in Idle switches to Jumping, and landing switches back. Every switch
 * goes through changeState, which runs the old sub-state's exit logic before the new one's entry
 * logic.
 */
using UnityEngine;
using ByTheTale.StateMachine;

public class PlayerStateAlive : State
{
    public enum AliveStates
    {
        Idle,
        Jumping,
        CollectingCoin
    }

    protected AliveStates _currentState;

    public PlayerControl3 playerControl => (PlayerControl3)machine;

    // ---------- State Machine Logic ---------------- // 
    private void changeState(AliveStates state)
    {
        Debug.Log("Exit State " + _currentState);
        // ExitState runs while _currentState still holds the old sub-state, so it takes the old
        // branch; only then is the new value stored and entered.
        ExitState();
        _currentState = state;
        Debug.Log("Exit State " + _currentState);
        EnterState();
    }

    private void EnterState()
    {
        // Base Enter runs on every sub-state switch, so Enter reaches it twice: once directly and
        // once through changeState.
        base.Enter();
        switch (_currentState)
        {
            case AliveStates.Jumping:
                EnterJumping();
                break;
            case AliveStates.Idle:
                EnterIdle();
                break;
            case AliveStates.CollectingCoin:
                EnterCollectingCoin();
                break;
        }
    } 

    private void ExitState()
    {
        // Base Exit likewise runs on every sub-state switch, including the first one made from
        // Enter.
        base.Exit();

        switch (_currentState)
        {
            case AliveStates.Jumping:
                break;
            case AliveStates.Idle:
                break;
            case AliveStates.CollectingCoin:
                ExitCollectingCoin();
                break;
        }
    }

    public override void Enter()
    {  
        base.Enter();
        // The first switch exits the default Idle value, which has no exit logic, and then enters
        // Idle, firing Land.
        changeState(AliveStates.Idle);
    }

    public override void Execute()
    {
        base.Execute();

        switch (_currentState)
        {
            case AliveStates.Jumping:
                ExecuteJumping();
                break;
            case AliveStates.Idle:
                ExecuteIdle();
                break;
            case AliveStates.CollectingCoin:
                break;
        }
    }

    public override void PhysicsExecute()
    {
        base.PhysicsExecute();

        switch (_currentState)
        {
            case AliveStates.Jumping:
                PhysicsExecuteJumping();
                break;
            case AliveStates.Idle:
                break;
            case AliveStates.CollectingCoin:
                break;
        }
    }

    public override void OnCollisionEnter(Collision collision)
    {
        base.OnCollisionEnter(collision);

        // Only the Jumping sub-state reacts to collisions; that is how landing is detected.
        switch (_currentState)
        {
            case AliveStates.Jumping:
                OnCollisionEnterJumping(collision);
                break;
            case AliveStates.Idle:
                break;
            case AliveStates.CollectingCoin:
                break;
        }
    }

    // ---------- Jumping Logic ---------------- // 
    private void EnterJumping()
    {
        
        if(playerControl)
        {
            playerControl.animator.SetTrigger("Jump");
        }

        playerControl.rb.AddForce(Vector3.up * playerControl.jumpImpulse, ForceMode.Impulse);
        playerControl.jumpSound.Play();
    }


    private void ExecuteJumping()
    {
        if(playerControl.isDead)
        {
            Debug.Log("PlayerJumpingState->Execute : PlayerDyingState");
        }
        else if(playerControl.isGrounded)
        {
            Debug.Log("PlayerJumpingState->Execute : PlayerIdleState");
            playerControl.landingSound.Play();
            // Switching to Idle fires Land. isGrounded stays true until the next jump input clears
            // it.
            changeState(AliveStates.Idle);
        }
    }

    private void PhysicsExecuteJumping()
    {
        playerControl.rb.angularVelocity = Vector3.zero;
        playerControl.rb.rotation = Quaternion.Lerp(playerControl.rb.rotation, Quaternion.identity, 10 * Time.fixedDeltaTime);
        
    }

    private void OnCollisionEnterJumping(Collision other)
    {
        // A dead player is ignored, so a collision cannot ground them and send them back to Idle.
        if (playerControl.isDead)
        {
            return;
        }
        
        if (other.gameObject.CompareTag("Platform"))
        {
            Platform plat = other.gameObject.GetComponent<Platform>();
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

    // ---------- Idle Logic ---------------- // 
    private void EnterIdle()
    {
        playerControl.animator.SetTrigger("Land");
        GameManager.Instance.TryEnableInteractivityOnTitleScreen();
    }

    private void ExecuteIdle()
    {
        if(playerControl.isDead)
        {
            Debug.Log("PlayerIdleState > Execute : PlayerDyingState");
        }

        // Outside the playing state the tilt check and jump input are skipped, so the player stays
        // idle.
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
            Debug.Log("PlayerIdleState->Execute : Jumping");
            // EnterJumping applies the impulse inside changeState. isGrounded is cleared right
            // after, so the next ExecuteJumping sees false until a landing collision sets it.
            changeState(AliveStates.Jumping);
            playerControl.isGrounded = false;
        }    
    }


    // ---------- Collecting Coin Logic ---------------- // 
    private void EnterCollectingCoin()
    {
        // Kinematic while collecting a coin, so forces and gravity don't move the body;
        // ExitCollectingCoin restores it.
        playerControl.rb.isKinematic = true;
    }

    private void ExitCollectingCoin()
    {
        playerControl.rb.isKinematic = false;
    }
}
