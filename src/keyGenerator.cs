/*
 * Builds a random key once at spawn, from one shape part plus a random row of tooth parts, and
 * removes the key once it falls below a height limit; isTest is a flag other scripts set while the
 * key sits in the lock.
 */
using UnityEngine;

public class keyGenerator : MonoBehaviour
{
    public GameObject[] keyParts;

    GameObject keyType;
    GameObject keyShape;

    public bool isTest;

    void Start()
    {
        // Integer Random.Range excludes its upper bound, so the tooth type comes from parts 0–1
        // and the shape from parts 2–4.
        keyType = keyParts[Random.Range(0, 2)];
        keyShape = keyParts[Random.Range(2, 5)];


        Instantiate(keyShape, transform.position, transform.rotation, transform);

        for(int i = 2; i < 7; i++)
        {
            // Each of the five slots gets a tooth with about 60% chance; slot i sits at local x =
            // i - 3.5, from -1.5 (i=2) to 2.5 (i=6).
            if(Random.Range(0f, 1f) > 0.4f)
            {
                GameObject tempGeneric = Instantiate(keyType, transform.position, transform.rotation, transform);
                tempGeneric.transform.localPosition = new Vector3(i-3.5f, Random.Range(0f, 1f), 0.5f);
                tempGeneric.transform.localScale = new Vector3(Random.Range(0.8f,1f), tempGeneric.transform.localScale.y, tempGeneric.transform.localScale.z);
            }
        }
        
    }

    void Update()
    {
        if(transform.position.y < -20)
        {
            Destroy(gameObject);
        }
    }
}
