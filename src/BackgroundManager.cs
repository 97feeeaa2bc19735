/*
 * Cycles the attached SpriteRenderer through random BackgroundsDay sprites forever: fade out, swap
 * sprite, fade in. Awake sets a first sprite so one shows before Start builds the looping
 * sequence.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BackgroundManager : MonoBehaviour
{

    public List<Sprite> BackgroundsDay;

    private float _duration;

    private SpriteRenderer spriteRenderer;
    private Sequence _seq;
    public float Speed = .2f;
    

    // Use this for initialization
    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
       
        setNextRandomSprite();
    }

    void Start()
    {
        // Each fade lasts PI / Speed seconds; the default Speed of 0.2 gives about 15.7 s, so one
        // full cycle takes about 31.4 s.
        _duration = Mathf.PI/ Speed;
        _seq = DOTween.Sequence();

        _seq
           .Append(spriteRenderer.DOFade(0, _duration).SetEase(Ease.InOutSine))
           .AppendCallback(setNextRandomSprite)
           .Append(spriteRenderer.DOFade(1, _duration).SetEase(Ease.InOutSine))
           ;

        _seq.Play().SetLoops(-1);
    }

    private void setNextRandomSprite()
    {
        // The list must be non-empty.
        spriteRenderer.sprite = BackgroundsDay[UnityEngine.Random.Range(0, BackgroundsDay.Count)];
    }
}
