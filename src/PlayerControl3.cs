using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Gerencia o comportamento do jogador em Jump Landing:
/// - Idle: detecta morte por ângulo e espera input de pulo
/// - Jumping: pula, detecta landing na plataforma
/// - Dying: animação de morte (cai e rotaciona)
/// - Dead: aguarda RestartButton
/// - Reviving: volta à posição inicial e pula de novo
/// </summary>
public class PlayerControl3 : MonoBehaviour
{
    // ===== Estados Vivos do Player =====
    public enum AliveStates
    {
        Idle,
        Jumping,
        CollectingCoin,
        Dying,
        Dead,
        Reviving
    }

    // ===== Configuração de gameplay =====
    public float jumpImpulse = 14f;          // Impulso vertical do pulo
    public float deathAngle = 10f;            // Ângulo máximo tolerado em miss-landing (graus)

    // ===== Campos públicos =====
    private float _defaultPositionX;
    [HideInInspector] public Animator animator;
    public List<Sprite> idleSprites;
    public List<Sprite> jumpSprites;
    public bool isGrounded = false;
    public bool isDead = false;
    public bool askForDyingState = false;

    // ===== Componentes =====
    [HideInInspector] public Rigidbody rb;
    [Header("Ground Check")]
    public Transform groundChecker;          // Empty child na base do player (legado)
    public Vector3 groundCheckerSize;        // Volume do BoxCollider para detectar chão (caso use trigger)
    public LayerMask groundLayerMask;        // LayerMask do chão (caso use trigger)

    [Header("Sounds")]
    public AudioSource jumpSound;
    public AudioSource landingSound;

    [HideInInspector] public BoxCollider playerCollider;
    [HideInInspector] public SpriteRenderer sprite;
    public SpriteRenderer jumpSprite;

    private Vector3 _velocityBeforeFreeze;
    [HideInInspector] public Vector3 defaultPosition;

    protected AliveStates _currentState;

    // ===========================================================
    // UNITY CALLBACKS
    // ===========================================================

    private void Awake()
    {
        _defaultPositionX = transform.position.x;
    }

    private void Update()
    {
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

            case AliveStates.Dying:
                ExecuteDying();
                break;

            case AliveStates.Reviving:
                ExecuteJumping();
                break;
        }
    }

    private void FixedUpdate()
    {
        switch (_currentState)
        {
            case AliveStates.Jumping:
                PhysicsExecuteJumping();
                break;

            case AliveStates.Idle:
                break;

            case AliveStates.CollectingCoin:
                break;

            case AliveStates.Dying:
                PhysicsExecuteDying();
                break;

            case AliveStates.Reviving:
                PhysicsExecuteReviving();
                break;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        switch (_currentState)
        {
            case AliveStates.Jumping:
                OnCollisionEnterJumping(collision);
                break;

            case AliveStates.Idle:
                OnCollisionEnterIdle(collision);
                break;

            case AliveStates.CollectingCoin:
                break;

            case AliveStates.Reviving:
                OnCollisionEnterJumping(collision);
                break;
        }
    }

    // ===========================================================
    // JUMPING STATE
    // - Não responde a input manual durante Jumping
    // - Detecta landing na plataforma ou no chão
    // ===========================================================

    private void EnterJumping()
    {
        animator.SetTrigger("Jump");
        rb.AddForce(Vector3.up * jumpImpulse, ForceMode.Impulse);
        jumpSound.Play();
    }

    private void ExecuteJumping()
    {
        if (isDead)
        {
            ChangeState(AliveStates.Dying);
        }
        else if (isGrounded)
        {
            landingSound.Play();
            ChangeState(AliveStates.Idle);
        }
    }

    private void PhysicsExecuteJumping()
    {
        // Cancels spin from physics contacts each step and eases rotation back upright. At 10 *
        // fixedDeltaTime with the default 0.02 step, it closes 20% of the remaining tilt per
        // physics step.
        rb.angularVelocity = Vector3.zero;
        rb.rotation = Quaternion.Lerp(rb.rotation, Quaternion.identity, 10 * Time.fixedDeltaTime);
    }

    private void OnCollisionEnterJumping(Collision collision)
    {
        ResolveCollisions(collision);
    }

    // ===========================================================
    // IDLE STATE
    // - Player está em cima da plataforma (ou aguardando primeiro pulo)
    // - Se o ângulo excede deathAngle → morte (miss-landing)
    // - Se recebe input (space ou mouse) → pula
    // ===========================================================

    private void EnterIdle()
    {
        animator.SetTrigger("Land");
        // Após landing, habilita interações na tela de título
        GameManager.Instance.TryEnableInteractivityOnTitleScreen();
    }

    private void ExecuteIdle()
    {
        // No return here: after switching to Dying this frame, the angle and input checks below
        // still run while the state is already Dying.
        if (isDead)
        {
            ChangeState(AliveStates.Dying);
        }

        // Input só é aceito quando o jogo está em estado Playing
        if (!GameManager.Instance.IsCurrentState<GameStatePlaying>())
        {
            return;
        }

        // Detecta miss-landing: se o player inclinou demais, morre
        float angle = Vector3.Angle(Vector3.up, transform.up);
        // Tilt is measured from world up, so with the default of 10, a player resting more than 10
        // degrees off vertical dies even after scoring a top landing.
        if (angle > deathAngle)
        {
            isDead = true;
            GameManager.Instance.GameOver("FromAngle");
        }
        // Input de pulo: space ou mouse/toque
        else if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            ChangeState(AliveStates.Jumping);
            // Cleared after ChangeState, since EnterJumping fires the impulse. If a collision
            // arrived between the two, it would be lost.
            isGrounded = false;
        }
    }

    private void OnCollisionEnterIdle(Collision collision)
    {
        ResolveCollisions(collision);
    }

    // ===========================================================
    // COLLECTING COIN STATE
    // ===========================================================

    private void EnterCollectingCoin()
    {
        rb.isKinematic = true;
    }

    private void ExitCollectingCoin()
    {
        rb.isKinematic = false;
    }

    // ===========================================================
    // DYING STATE
    // - Animação de impacto: cai com rotação
    // - Quando chega abaixo de y = 0.4, entra em Dead
    // ===========================================================

    private void EnterDying()
    {
        // The collider is turned off so the death fall passes through platforms. The upward
        // impulse then gives a short hop before the body drops below the y = 0.4 threshold in
        // ExecuteDying.
        playerCollider.enabled = false;
        rb.WakeUp();
        rb.AddForce(Vector3.up * jumpImpulse, ForceMode.Impulse);

        // The tween picks a random final z roll between 145 and 195 degrees, so the body ends
        // roughly upside down. Meanwhile, DOMoveX shifts it 2 units right relative to where it
        // started.
        rb.DORotate(new Vector3(0, 0, Random.Range(145f, 195f)), 0.8f)
            .SetEase(Ease.OutQuad);

        transform.DOMoveX(2, 0.8f)
            .SetRelative();
    }

    private void ExecuteDying()
    {
        if (transform.position.y <= 0.4f)
        {
            ChangeState(AliveStates.Dead);
        }
    }

    private void PhysicsExecuteDying()
    {
        rb.angularVelocity = Vector3.zero;
        // Each physics step also pulls x toward 0 by 10 * fixedDeltaTime of the remaining gap.
        // This works against the relative DOMoveX tween above.
        rb.MovePosition(Vector3.Lerp(rb.position, new Vector3(0, rb.position.y, rb.position.z),
            10 * Time.fixedDeltaTime));
    }

    private void EnterDead()
    {
        rb.velocity = Vector3.zero;
        rb.isKinematic = true;
        // Dead always parks the body at a fixed point (0, 0.1, 0), not at defaultPosition.
        // isKinematic is set first so gravity cannot move it afterwards.
        rb.MovePosition(new Vector3(0f, 0.1f, 0f));
        // The trigger is reset before setting it again, so an unconsumed "Dead" trigger from
        // earlier cannot stack.
        animator.ResetTrigger("Dead");
        animator.SetTrigger("Dead");
    }

    // ===========================================================
    // REVIVING STATE
    // ===========================================================

    private void EnterReviving()
    {
        isDead = false;
        isGrounded = false;
        animator.SetTrigger("Revive");
        StartCoroutine(ReviveJumpDelayCoroutine());
    }

    /// <summary>
    /// Espera 0.4s antes do pulo de revive pra dar tempo da animação
    /// de respawn (Revive) começar a tocar antes da transição para Jump.
    /// </summary>
    private IEnumerator ReviveJumpDelayCoroutine()
    {
        // The countdown uses scaled deltaTime, so with timeScale at 0 the revive jump never fires.
        float time = 0.4f;
        while (time > 0)
        {
            time -= Time.deltaTime;
            yield return null;
        }
        LaunchReviveJump();
    }

    private void LaunchReviveJump()
    {
        animator.SetTrigger("Jump");
        playerCollider.enabled = true;
        // Physics is restored here because EnterDead made the body kinematic and EnterDying
        // disabled its collider.
        rb.isKinematic = false;
        rb.WakeUp();
        rb.AddForce(Vector3.up * jumpImpulse, ForceMode.Impulse);

        rb.DORotate(Vector3.zero, 0.5f)
            .SetEase(Ease.OutQuad);

        // The x move uses the absolute value stored in Awake, not defaultPosition, so y and z are
        // left to physics.
        transform.DOMoveX(_defaultPositionX, 0.8f);
    }

    private void PhysicsExecuteReviving()
    {
        rb.angularVelocity = Vector3.zero;
    }

    // ===========================================================
    // INIT / STATE MACHINE
    // ===========================================================

    private void Start()
    {
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        playerCollider = GetComponent<BoxCollider>();

        // Assumes at least two SpriteRenderers under this object, in hierarchy order: the first is
        // the idle sprite and the second the jump sprite. Inactive children are included, so a
        // hidden jump sprite is still found; with fewer than two, indexing throws.
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>(true);
        sprite = renderers[0];        // Idle player sprite
        jumpSprite = renderers[1];    // Jump player sprite

        // Runs after the sprite references above are set, so sprite swaps applied by GameManager
        // land on the renderers just found.
        GameManager.Instance.ChangeCharacterSprites();
        defaultPosition = transform.position;
        // Entering Idle through ChangeState runs EnterIdle, which fires the "Land" trigger and
        // asks GameManager to enable title-screen interaction. Exit does nothing because the enum
        // default state is also Idle.
        ChangeState(AliveStates.Idle);
    }

    public void ChangeState(AliveStates state)
    {
        // Exit runs against the old state before the field changes, so only leaving CollectingCoin
        // restores a non-kinematic body. Entering the same state again reruns its Enter logic.
        ExitState();
        _currentState = state;
        EnterState();
    }

    private void EnterState()
    {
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

            case AliveStates.Dying:
                EnterDying();
                break;

            case AliveStates.Dead:
                EnterDead();
                break;

            case AliveStates.Reviving:
                EnterReviving();
                break;
        }
    }

    private void ExitState()
    {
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

    public AliveStates CurrentState => _currentState;

    // ===========================================================
    // COMMON METHODS
    // ===========================================================

    /// <summary>
    /// Resolve colisões de qualquer estado vivo:
    /// - Platform com normal para cima (topo): sucesso, chama LandPlatform
    /// - Platform lateral/baixo: morte (miss-landing)
    /// - Ground: apenas marca grounded
    /// </summary>
    public void ResolveCollisions(Collision collision)
    {
        if (isDead)
        {
            return;
        }

        if (collision.gameObject.CompareTag("Platform"))
        {
            bool isTopCollision = false;
            bool isSideOrBottomCollision = false;

            foreach (ContactPoint contact in collision.contacts)
            {
                // Contato com topo da plataforma: normal aponta para cima (~0°)
                if (Vector3.Angle(contact.normal, Vector3.up) < 5f)
                {
                    isTopCollision = true;
                }
                else
                {
                    isSideOrBottomCollision = true;
                }
            }

            if (isTopCollision)
            {
                // Pouso válido na plataforma
                Platform platform = collision.gameObject.GetComponent<Platform>();
                // A platform already marked Touched is neither scored again nor fatal, so landing
                // back on it or brushing its side is harmless.
                if (!platform.Touched)
                {
                    GameManager.Instance.LandPlatform(platform);
                }
            }
            else if (isSideOrBottomCollision)
            {
                if (!isDead && !collision.transform.GetComponent<Platform>().Touched)
                {
                    GameManager.Instance.GameOver("HitPlatform");
                }
            }

            // Set after any platform contact, fatal or not. ExecuteJumping checks isDead first, so
            // a side hit still leads to Dying rather than Idle.
            isGrounded = true;
        }
        else if (collision.gameObject.CompareTag("Ground"))
        {
            // Ground miss: chão abaixo, sem plataforma
            isGrounded = true;
        }
    }

    /// <summary>
    /// Freeza/descongela o player.
    /// </summary>
    public void SetFreeze(bool freeze)
    {
        if (freeze)
        {
            // The saved velocity is overwritten on every freeze call. Two freezes in a row save
            // zero, because the second one reads the already-zeroed velocity.
            _velocityBeforeFreeze = rb.velocity;
            rb.isKinematic = true;
            rb.velocity = Vector3.zero;
        }
        else
        {
            rb.isKinematic = false;
            rb.velocity = _velocityBeforeFreeze;
        }
    }

    /// <summary>
    /// Reseta a posição para o spawn inicial.
    /// </summary>
    public void ResetPosition()
    {
        rb.MovePosition(defaultPosition);
    }
}
