using UnityEngine;

public class followFace : MonoBehaviour
{
    public Transform follow;

    Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is ten times the gap, so the body slows as it nears the target.
        GetComponent<Rigidbody>().velocity = (follow.position - transform.position) * 10f;
    }
}
