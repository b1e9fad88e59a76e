/*
 * Shows a locked-down copy of a key at a holder so the player can see which key to find.
 */
using UnityEngine;

public class keyPreview : MonoBehaviour
{
    public Transform holder;
    public Material[] mats;

    public void PlaceKey(GameObject obj)
    {
        // Instantiate clones the whole hierarchy, so the preview has the same teeth as the chosen
        // key.
        var previewKey = Instantiate(obj, holder.position, Quaternion.identity);
        previewKey.GetComponent<Rigidbody>().isKinematic = true;

        previewKey.transform.localEulerAngles = Vector3.zero;

        // The root and all child renderers get the preview materials.
        previewKey.GetComponent<Renderer>().materials = mats;
        for (int i = 0; i < previewKey.transform.childCount + 1; i++)
        {
            previewKey.GetComponentsInChildren<Renderer>()[i].materials = mats;
        }

        // The copy keeps no keyGenerator behaviour of its own.
        Destroy(previewKey.GetComponent<keyGenerator>());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
