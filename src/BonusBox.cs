/*
 * A collectible box that appears above the player and bobs up and down on a looping tween. When
 * the Player tag touches it, it reports the bonus to GameManager, swaps its idle particles for an
 * explosion and pops upward while its Animator plays a hit state. PauseAll and UnpauseAll freeze
 * and resume its particles and tweens together.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using DG.Tweening;

public class BonusBox : MonoBehaviour
{
    BoxCollider _col;
    ParticleSystem _particle;
    ParticleSystem _explosionParticle;
    public float amplitude = 1f;
    public float frequency = 0.3f;
    public float gap = 2.8f;

    public float duration = 5f;

    private void Awake()
    {
        _col = GetComponent<BoxCollider>();
        _particle = GetComponentInParent<ParticleSystem>();
        _explosionParticle = GetComponentInChildren<ParticleSystem>();
        transform.localScale = Vector3.zero;
        // Relative yoyo that moves down by amplitude over frequency seconds and back, forever;
        // with the defaults that is 1 unit every 0.3 seconds, starting after 0.4 seconds.
        transform.DOMoveY(-amplitude, frequency).SetRelative(true).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetDelay(0.4f);
        transform.position = new Vector3(0, GameManager.Instance.playerController.transform.position.y + gap);
    }


    void OnCollisionEnter(Collision other)
    {
        Debug.Log(other.gameObject.tag);

        if (other.gameObject.CompareTag("Player"))
        {
            GameManager.Instance.BonusCollected();

            _particle.Clear();
            _particle.Stop();
            Destroy(_particle);

            // Kills the endless bob so it cannot override the short pop-up move below.
            transform.DOKill();

            _col.enabled = false;
            _explosionParticle.Play();
            transform.DOMoveY(0.4f, 0.4f).SetRelative(true).SetEase(Ease.OutBack);
            this.GetComponent<Animator>().SetTrigger("Hit");
        }
    }

    private void MoveComplete()
    {
        GameManager.Instance.BonusMissed();
        DestroyBox();
    }

    /// <summary>
    /// Pause particle and tweening
    /// </summary>
    public void PauseAll()
    {
        _particle.Pause();
        transform.DOPause();

    }

    /// <summary>
    /// Resumes the particles and tweens that PauseAll paused.
    /// </summary>
    public void UnpauseAll()
    {
        _particle.Play();
        transform.DOPlay();

    }


    private void DestroyBox()
    {
        Destroy(gameObject);
    }


}
