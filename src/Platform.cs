/*
 * Slides a platform along direction until drop() makes it fall under gravity, then plays a landing
 * effect once, on ground or on an already dropped platform. SetType sizes it by a weighted pick
 * from PlatformShape and gives it a texture matching its orientation. Align squares it up and
 * freezes it, and Destroy flings it away with a random impulse and spin.
 */
using System.Collections.Generic;
using UnityEngine;

public class Platform : MonoBehaviour
{
    public enum FXType
    {
        standard,
        perfect
    }

    /// <summary>
    /// x and y are the scale to apply; z is the weight used by WeightedRandom and is replaced by 1
    /// before use.
    /// </summary>
    public List <Vector3> PlatformShape;
    public float speed = 0.5f;
    public Vector3 direction = Vector3.right;
    public List<Sprite> texture;
    public List<Sprite> verticalTexture;

    Rigidbody _rb;
    public bool _touched;
    bool _perfectLanding;
    public bool _landed;

    [HideInInspector]
    public Renderer meshRenderer;

    private Animator _animator;
    private GameObject _sideCollider;

    private Transform _fxSpawnSpot;

    public GameObject FXCollisionPerfect;
    public GameObject FXCollision;

    public AudioSource alignSound;

    public Transform FXSpawnPoint { get { return _fxSpawnSpot; } }
    public bool Touched { get { return _touched; } }

    public bool Landed { get { return _landed; } set { _landed = value; } }

    private void Awake()
    {
        _sideCollider = GameObject.Find("SideCollider");
        _fxSpawnSpot = transform.Find("FXSpawn").transform;
        meshRenderer = GetComponentInChildren<Renderer>();
        _animator = GetComponent<Animator>();
    }

    void Start()
    {
        _rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Moves by speed * fixedDeltaTime each physics step; with speed 0.5 and a 0.02 second step
        // that is 0.01 units along direction.
        if (!_touched)
            _rb.MovePosition(transform.position + direction * Time.fixedDeltaTime * speed);
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Platform"))
        {
            Platform hitPlatform = other.gameObject.GetComponent<Platform>();
            // The effect plays only when landing on a platform that has itself been dropped, and
            // only on the first landing; _landed is set either way so later contacts stay silent.
            if (hitPlatform._touched && !_landed)
            {
                if (_perfectLanding)
                    playFX(FXType.perfect);
                else
                    playFX(FXType.standard);
            }
            _landed = true;
        }
        else if (other.gameObject.CompareTag("Ground"))
        {
            if (!_landed)
            {
                if (_perfectLanding)
                    playFX(FXType.perfect);
                else
                    playFX(FXType.standard);
            }

            _landed = true;
        }
    }

    public void drop(bool perfectLanding = false)
    {
        _touched = true;
        if (_sideCollider)
        {
            _sideCollider.gameObject.SetActive(false);
        }
        _animator.SetTrigger("Bounce");
        _perfectLanding = perfectLanding;
        _rb.useGravity = true;
        // Keeps the platform in its Z plane and leaves rotation only about Z, so it can tip
        // sideways as it falls.
        _rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }

    public void Align()
    {
        _rb.rotation = Quaternion.identity;
        _rb.isKinematic = true;
        _rb.useGravity = false;
        transform.rotation = Quaternion.identity;
    }

    public void playFX(FXType type)
    {
        GameObject FX;
        switch (type)
        {
            case FXType.perfect:
                FX = Instantiate(FXCollisionPerfect);
                break;
            default:
                FX = Instantiate(FXCollision);
                break;
        }
        FX.transform.position = FXSpawnPoint.position;
        FX.transform.rotation = FXSpawnPoint.rotation;
        Destroy(FX, 2f);
    }

    public void Destroy()
    {
        // Dropping first stops the sliding and applies the fall constraints; the collider is then
        // disabled so the platform falls through everything.
        if (!_touched)
            drop();
        _rb.isKinematic = false;
        _rb.useGravity = true;
        GetComponent<Collider>().enabled = false;
        // Impulse x is in -50 to 50 and y in 0 to 100, and torque about forward is in -55 to 115;
        // a random value of 0.5 gives force (0, 50) and torque 30.
        Vector3 force = new Vector3(Random.value * 100f - 50f, Random.value * 100f);
        _rb.AddForce(force, ForceMode.Impulse);
        _rb.AddTorque(transform.forward * (Random.value * 170f - 55f), ForceMode.Impulse);
    }

    public void SetType(int index = -1)
    {
        // Any index outside the list, including the default -1, picks a weighted random shape.
        var platformScale = index < 0 || index > PlatformShape.Count - 1 ? PlatformShape[WeightedRandom(PlatformShape)] : PlatformShape[index];
        platformScale.z = 1f;

        transform.localScale = platformScale;
        RandomizeTexture();
    }

    public void RandomizeTexture()
    {
        Texture tex;
        if(this.transform.localScale.x >= this.transform.localScale.y)
        {
            tex = texture[Random.Range(0, texture.Count)].texture;

        }
        else
        {
            tex = verticalTexture[Random.Range(0, verticalTexture.Count)].texture;

        }
        meshRenderer.material.mainTexture = tex;

    }

    int WeightedRandom(List<Vector3> list)
    {
        float sum = 0;
        foreach (var item in list)
            sum += item.z;

        // Cumulative scan: weights 1 and 3 give a sum of 4, and r = 2.5 is above 1 but not above
        // 4, so index 1 is chosen; the trailing return 0 is reached only if r exceeds every
        // running sum.
        float r = Random.value * sum;
        sum = 0f;

        for (int i = 0; i < list.Count; i++)
        {
            sum += list[i].z;
            if (r <= sum)
                return i;
        }

        return 0;
    }
}
