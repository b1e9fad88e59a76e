/*
 * Lets the player grab a key with the mouse and drag it toward a follow point. A click casts a
 * 5-unit ray forward from this object to pick a key; while the button is held the key is pushed
 * toward the point, and releasing drops it.
 */
using UnityEngine;

public class pickUp : MonoBehaviour
{
    Transform tempKey;
    public Transform follow;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            RaycastHit info;
            if(Physics.Raycast(transform.position, transform.forward, out info, 5))
            {
                if(info.transform.CompareTag("Key"))
                {
                    tempKey = info.transform;
                }
            }
        }

        if(Input.GetMouseButton(0))
        {
            // A key being tested in the lock is left alone so the lock animation keeps control.
            if(tempKey && !tempKey.GetComponent<keyGenerator>().isTest)
            {
                // Velocity grows with distance, so a key 0.3 units from the point moves at 3 units
                // per second and slows as it arrives.
                tempKey.GetComponent<Rigidbody>().velocity = (follow.position - tempKey.position) * 10;
            }
        }

        if(Input.GetMouseButtonUp(0))
        {
            if(tempKey)
            {
                // The key is unparented so one seated in the lock comes free when let go.
                tempKey.parent = null;
                tempKey = null;
            }
        }
    }

    private void FixedUpdate()
    {
        
    }
}
