using UnityEngine;

/// <summary>
/// Slides between its start x and 0.8 units to the right until the ball enters its trigger, then
/// stops and lets its three children fall.
/// </summary>
public class ManWell : MonoBehaviour
{
    private float min, max;
    private bool hit;
    // Start is called before the first frame update
    void Start()
    {
        min = transform.position.x;
        max = transform.position.x + 0.8f;
        hit = false;
    }
    private void FixedUpdate()
    {
        // hit is never reset, so after a hit the children stay dynamic.
        if(hit)
        {
            
            transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
            transform.GetChild(1).GetComponent<Rigidbody>().isKinematic = false;
            transform.GetChild(2).GetComponent<Rigidbody>().isKinematic = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(!hit)
            transform.position = new Vector3(Mathf.PingPong(Time.time, max - min) + min, transform.position.y, transform.position.z);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Ball_tag")
        {
            hit = true;
        }
    }
}
