/*
 * Scatters a number of keys, then picks one as the key that opens the lock and shows it in the
 * preview.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class keySpitter : MonoBehaviour
{
    public GameObject key;

    public int num;

    public keyPreview preview;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Spit");
    }

    void Place()
    {
        preview.PlaceKey(lockScript.theKey);
    }

    /// <summary>
    /// yield return null spawns one key per frame; the pick runs only after all num keys exist.
    /// </summary>
    IEnumerator Spit()
    {
        for(int i = 0; i < num; i++)
        {
            // Keys start at random points within 2 units, with random rotations.
            Instantiate(key, transform.position + Random.insideUnitSphere * 2, Random.rotation);
            yield return null;
        }

        lockScript.theKey = GameObject.FindGameObjectsWithTag("Key")[Random.Range(0, num)];
        Place();
    }
}
