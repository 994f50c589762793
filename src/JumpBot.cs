/*
 * Bounces a body off any collider whose name contains "Sten": each hit zeroes its velocity, flips
 * its sideways direction and sprite, and applies sideways and upward impulses drawn separately
 * between speed and speed + 4.
 */
using UnityEngine;

public class JumpBot : MonoBehaviour
{
    public float speed;


    public Rigidbody2D Suriken;

    Vector2 naprR;
    Vector2 naprUP;
    Rigidbody2D rig;
    SpriteRenderer sprit;
 
    Vector2 vel;
    bool jum = true;

    // Start is called before the first frame update
    void Start()
    {

        rig = GetComponent<Rigidbody2D>();
        sprit = GetComponent<SpriteRenderer>();
        naprR = transform.right;
        naprUP = transform.up;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {


            // если Това это стена
        if (coll.collider.name.IndexOf("Sten") >= 0)
        {
            rig.velocity=Vector2.zero;
            naprR = -naprR;
            if (sprit.flipX == true)
            {
                sprit.flipX = false;
            }
            else
            {
                sprit.flipX = true;
            }
            
            rig.AddForce(naprR*Random.Range( speed, speed + 4), ForceMode2D.Impulse);
            rig.AddForce(naprUP * Random.Range(speed, speed + 4), ForceMode2D.Impulse);


        }
    }
}
