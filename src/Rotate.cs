using UnityEngine;

public class Rotate : MonoBehaviour
{
    Transform tr;
    public bool move;
    public bool moveRevers;
    Vector3 rot = new Vector3(0,0,-100);
    // Start is called before the first frame update
    void Start()
    {
        tr = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Spins at 100 degrees per second clockwise, independent of frame rate.
        tr.Rotate( (rot * Time.deltaTime));
        if (move)
        {
            // PingPong over 8 at speed 5 moves the object between y = -4 and y = 4, making one
            // pass every 1.6 seconds; moveRevers starts it from the opposite end.
            if (!moveRevers)
                tr.localPosition = new Vector2(0, -4 + Mathf.PingPong(Time.time * 5, 8));
            else
                tr.localPosition = new Vector2(0, 4 - Mathf.PingPong(Time.time * 5, 8));
        }
    }
}
