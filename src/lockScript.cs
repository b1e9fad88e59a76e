/*
 * Runs the lock: it times the player, counts attempts, seats each key that touches it, and
 * animates either a rejection or the unlock. totalTries and totalTime are static so other scripts
 * can read them without a reference.
 */
using UnityEngine;
using DG.Tweening;


public class lockScript : MonoBehaviour
{
    public static GameObject theKey;
    public Transform arch;
    public Transform door;
    Transform tempKey;

    public static int totalTries;
    public static float totalTime;

    AudioSource sound;

    public AudioSource doorsound;

    bool isLocked = true;

    // Start is called before the first frame update
    void Start()
    {
        sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer stops once the lock opens.
        if(isLocked)
        {
            totalTime += Time.deltaTime;
        }

    }

    void OnTriggerEnter(Collider info)
    {
        // Only one key is tested at a time, and none after unlocking; the key is made kinematic so
        // physics doesn't fight the tween.
        if (info.transform.CompareTag("Key") && !tempKey && isLocked)
        {
            tempKey = info.transform;
            info.GetComponent<Rigidbody>().isKinematic = true;
            TryLock();
        }
    }

    void TryLock()
    {
        if(isLocked)
        {
            totalTries++;
        }

        // While isTest is true pickUp will not drag this key out of the lock.
        tempKey.GetComponent<keyGenerator>().isTest = true;

        // Parenting to the lock makes the local position and angles seat the key in the keyhole.
        tempKey.parent = transform;
        tempKey.localPosition = new Vector3(0, 0.2f, 0);
        tempKey.localEulerAngles = new Vector3(0, 90, -90);
        if (tempKey.gameObject == theKey && isLocked)
        {
            // The right key is pushed 0.175 in after 0.5 s, then turned 90 degrees at 1.5 s, and
            // the turn completing calls Unlock.
            tempKey.DOMoveZ(0.175f, 1f).SetRelative().SetEase(Ease.OutElastic).SetDelay(0.5f);
            tempKey.DOLocalRotate(new Vector3(90, 0, 0), 1, RotateMode.Fast).SetRelative().SetEase(Ease.OutElastic).SetDelay(1.5f).OnComplete(Unlock);
        }
        else
        {
            // A wrong key is only pushed in; Reject then releases it.
            tempKey.DOMoveZ(0.175f, 1f).SetRelative().SetEase(Ease.OutElastic).SetDelay(0.5f).OnComplete(Reject);
        }
    }

    void Reject()
    {
        // Clearing tempKey lets OnTriggerEnter accept the next key.
        tempKey.GetComponent<keyGenerator>().isTest = false;
        tempKey.GetComponent<Rigidbody>().isKinematic = false;
        tempKey = null;
    }

    void Unlock()
    {
        sound.Play();
        tempKey.GetComponent<keyGenerator>().isTest = false;
        tempKey.GetComponent<Rigidbody>().isKinematic = false;
        tempKey = null;
        // Clearing isLocked stops the timer and blocks further attempts.
        isLocked = false;

        arch.DOMoveY(0.2f, 1f).SetRelative().SetEase(Ease.OutElastic).OnComplete(FallOff);
    }

    /// <summary>
    /// Adding a Rigidbody drops the lock under gravity while the door rises 2.7 units over 5.5 s.
    /// </summary>
    void FallOff()
    {
        gameObject.AddComponent<Rigidbody>();

        door.DOMoveY(2.7f, 5.5f).SetRelative().SetEase(Ease.InExpo);

        doorsound.Play();
    }
}
