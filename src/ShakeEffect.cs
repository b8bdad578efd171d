/*
 * Shakes one transform by moving its local position to a random offset around a saved origin on
 * each frame. The shake methods store the target and its origin, set strength, amplitude and
 * decay, and then enable the component. Update moves the target while shake is above zero and
 * lowers shake by decreaseFactor per second. When shake runs out, Update puts the target back and
 * disables the component. ShakeUnlimited keeps shake refilled until StopShake is called.
 */
using UnityEngine;

public class ShakeEffect : MonoBehaviour
{
    public static ShakeEffect Instance;
    private Vector3 originalPos;

    private bool canShake;                   // 是否获得控制权限
    public float shake;                      // 摇晃程度设置弱一点
    public float shakeAmount = 0.7f;         // 摇晃幅度
    public float decreaseFactor = 1f;        // 闪动变平缓
    public float shakeDefaultValue;

    private bool shakeUnlimited;
    private Transform nowTrans;

    /// <summary>
    /// Keeps a single instance across scene loads; any later copy destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            if (Instance != this)
            {
                Destroy(gameObject);
            }
        }
    }

    private void Start()
    {
        // Stays disabled until a shake starts, so Update never runs with nowTrans unset.
        enabled = false;
    }

    public void EnableShake(Transform _transform)
    {
        nowTrans = _transform;
        shake = 1f;
        shakeDefaultValue = 1f;   // 摇晃程度设置弱一点
        shakeAmount = 16f;        // 摇晃幅度
        decreaseFactor = 2;       // 闪动变平缓

        originalPos = _transform.localPosition;
        // shake starts at 1, so the shake lasts 1 divided by decreaseFactor seconds: half a second
        // here, and 0.2 seconds in the small and lite versions.
        shake = shakeDefaultValue;
        enabled = true;
        canShake = true;
    }

    public void EnableShake_Small(Transform _transform)
    {
        nowTrans = _transform;
        shake = 1f;
        shakeDefaultValue = 1f;     // 摇晃程度设置弱一点
        shakeAmount = 5f;           // 摇晃幅度
        decreaseFactor = 5f;         // 闪动变平缓

        originalPos = _transform.localPosition;
        shake = shakeDefaultValue;
        enabled = true;
        canShake = true;
    }

    public void EnableLiteShake(Transform _transform)
    {
        nowTrans = _transform;
        shake = 1f;
        shakeDefaultValue = 1f;   // 摇晃程度设置弱一点
        shakeAmount = 0.08f;        // 摇晃幅度
        decreaseFactor = 5f;       // 闪动变平缓

        originalPos = _transform.localPosition;
        shake = shakeDefaultValue;
        enabled = true;
        canShake = true;
    }

    public void ShakeForSomeTime(Transform _transform)
    {
        nowTrans = _transform;
        shake = 100f;
        shakeDefaultValue = 1f;   // 摇晃程度设置弱一点
        shakeAmount = 0.08f;        // 摇晃幅度
        decreaseFactor = 1f;       // 闪动变平缓

        originalPos = _transform.localPosition;
        // The 100 set above is replaced by shakeDefaultValue here, so this shake lasts one second
        // at decreaseFactor 1.
        shake = shakeDefaultValue;
        enabled = true;
        canShake = true;
    }

    public void ShakeUnlimited(Transform _transform)
    {
        nowTrans = _transform;
        shake = 100f;
        shakeDefaultValue = 1f;   // 摇晃程度设置弱一点
        shakeAmount = 0.08f;        // 摇晃幅度
        decreaseFactor = 1f;       // 闪动变平缓

        originalPos = _transform.localPosition;
        shake = shakeDefaultValue;
        enabled = true;
        canShake = true;
        // While this flag is set, Update refills shake to 100 on every frame, so the shake
        // continues until StopShake clears the flag.
        shakeUnlimited = true;
    }

    public void StopShake(Transform _transform)
    {
        shakeUnlimited = false;
        // Restores the origin saved by the most recent shake call onto the transform passed in
        // here.
        _transform.localPosition = originalPos;
        canShake = false;
        enabled = false;
    }

    void Update()
    {
        if (canShake && shake > 0)
        {
            // insideUnitSphere returns a point within 1 unit, so the offset is at most shakeAmount
            // long, for example up to 16 units for EnableShake, and it moves z as well.
            nowTrans.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            shake -= Time.deltaTime * decreaseFactor;
            if (shakeUnlimited)
            {
                shake = 100;
            }
        }
        else
        {
            shakeUnlimited = false;
            nowTrans.localPosition = originalPos;
            canShake = false;
            enabled = false;
        }
    }
}
