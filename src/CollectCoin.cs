/*
 * A coin that pops in from zero scale and then pulses its size forever. The first Player trigger
 * credits Value to GameManager, plays a sound and particles, then fades and grows the coin before
 * destroying it.
 */
using DG.Tweening;
using UnityEngine;

public class CollectCoin : MonoBehaviour
{
    public AudioSource CoinCollectedSound;
    public int Value = 1;
    private Tween _bounceLoopTween;

    private ParticleSystem _particle;
    private bool _hit;
    private SpriteRenderer _render;
    private BoxCollider _col;

    private void Start()
    {
        _col = GetComponent<BoxCollider>();
        _render = GetComponent<SpriteRenderer>();
        _particle = GetComponentInChildren<ParticleSystem>();

        // From() animates from scale 0 up to the current scale; the endless relative pulse of +0.1
        // starts only after that finishes.
        transform.DOScale(0, 0.5f).From().SetEase(Ease.OutBack).OnComplete(() =>
                _bounceLoopTween = transform.DOScale(0.1f, 0.5f).SetRelative(true)
                    .SetEase(Ease.InOutSine)
                    .SetLoops(-1, LoopType.Yoyo)
        );
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && !_hit)
        {
            // Set before anything else so a second trigger in the same step cannot credit the coin
            // twice.
            _hit = true;
            GameManager.Instance.CoinCollected(Value);
            CoinCollectedSound.Play();
            _col.enabled = false;
            // Stops the pop-in and the bob loop so neither fights the grow-out tween below.
            transform.DOKill();
            _particle.Play();
            _render.DOFade(0.0f, 0.6f);
            transform.DOScale(1.4f, 0.8f).SetEase(Ease.OutBack).OnComplete(DestroyCoin);
        }
    }

    private void DestroyCoin()
    {
        Destroy(gameObject);

    }


}
