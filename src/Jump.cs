/*
 * Drives the player body. Each press gives a diagonal jump, side-wall contacts reverse it and add
 * a point, and top or bottom contacts keep it moving on its diagonal. A trigger whose name
 * contains "pilo" ends the run, shows menuDead and saves score and coins through Settings. Coin
 * triggers add to textMani and ask Sten to move the coin, and side bounces ask Sten to reshuffle
 * the walls.
 */
using UnityEngine;
using UnityEngine.UI;

public class Jump : MonoBehaviour
{
    public float speed;
    public Rigidbody2D Suriken;

    Vector2 naprR;
    Vector2 naprUP;
    /// <summary>
    /// Cleared on each jump and set again on release, so holding the button gives only one jump.
    /// </summary>
    bool jum = true;
    bool dead;
    Rigidbody2D rig;
    SpriteRenderer sprit;
    AudioSource aud;
    public AudioClip audioClip;
    public AudioClip audioClipBonus;
    public AudioClip audioClipSten;
    public Text textKlick;
    public Text textMani;
    public GameObject menuDead;
    public Sten sten;

 
    Vector2 vel;
    bool tapp;
    void Awake()
    {
    }
    void Start()
    {
        SoundSetting.SetSound(Settings.SoundOnOf());
        rig = GetComponent<Rigidbody2D>();
        // The body stays kinematic, so it doesn't fall before the first tap, which makes it
        // dynamic.
        rig.isKinematic = true;
        
        sprit = GetComponent<SpriteRenderer>();
        // Uses the sprite SELLECT currently holds, which the menus set when a hero is chosen.
        sprit.sprite = SELLECT.GetSprite();
        // Captured once from the start orientation; naprR flips sign on each side bounce or death,
        // while naprUP never changes.
        naprR = transform.right;
        naprUP = transform.up;
        aud = Camera.main.GetComponent<AudioSource>();

    }
    private void FixedUpdate()
    {
 
        if (Input.GetMouseButtonDown(0))
        {
            if (!tapp)
            {
                tapp = true;
                rig.isKinematic = false;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0) && jum == true && !dead)
        {
                jum = false;
                rig.isKinematic = false;
                // Velocity is cleared first so each jump is the same whatever the earlier motion;
                // with speed 5 the impulses are 5 sideways and 8.5 up.
                rig.velocity = Vector2.zero;
               
                rig.AddForce(naprR * speed, ForceMode2D.Impulse);
                rig.AddForce(naprUP * speed * 1.7f, ForceMode2D.Impulse);
                aud.PlayOneShot(audioClip);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            jum = true;

        }
        
    }


    private void OnTriggerEnter2D(Collider2D coll)
    {
         
        // Any trigger whose name contains "pilo" ends the run; dead blocks both a second death and
        // further coin pickups.
        if (coll.name.IndexOf("pilo") >= 0 && !dead)
        {
                // As a trigger the body stops colliding, so after death it falls through the
                // walls.
                rig.GetComponent<Collider2D>().isTrigger = true;
            dead = true;
      
                rig.velocity = Vector2.zero;
                naprR = -naprR;
                if (sprit.flipX == true)
                {
                    sprit.flipX = false;
                }
                else
                {
                    sprit.flipX = true;
                }

            rig.AddForce(naprR * speed, ForceMode2D.Impulse);
            rig.AddForce(naprUP * speed * 1.1f, ForceMode2D.Impulse);

            menuDead.SetActive(true);

            
            // Score and coin labels must hold plain integers or int.Parse throws; SavBest writes
            // only a higher score, and SavGold adds this run's coins to the stored total.
            Settings.SavOld(int.Parse(textKlick.text));
            
            Settings.SavBest(int.Parse(textKlick.text));

            Settings.SavGold(int.Parse(textMani.text));
        }
        else if (coll.name == "mani" && !dead)
        {
            sten.ManiRefresh();
            textMani.text = (int.Parse(textMani.text) + 1).ToString();
            aud.PlayOneShot(audioClipBonus);
            }



    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // The first contact point, in the body's local space, tells which quadrant was hit.
        Vector2 localPos = transform.InverseTransformPoint(coll.contacts[0].point);
        float pozX = localPos.x;
        float pozY = localPos.y;
        aud.PlayOneShot(audioClipSten);
        
        // Contacts in the lower-left or upper-right quadrant keep the current diagonal; any other,
        // including points with x or y exactly 0, count as a side wall.
        if ((pozX < 0 & pozY < 0) || (pozX > 0 & pozY > 0)) // Если это верх или низ
        {
            rig.velocity = (naprR + naprUP) * speed;
        }
        else
        {
            rig.velocity = Vector2.zero;
            naprR = -naprR;
            if (sprit.flipX == true)
            {
                sprit.flipX = false;
            }
            else
            {
                sprit.flipX = true;
            }
            
            rig.AddForce(naprR * speed, ForceMode2D.Impulse);
            rig.AddForce(naprUP * speed * 1.1f, ForceMode2D.Impulse);
            textKlick.text = (int.Parse(textKlick.text) + 1).ToString();
            sten.ReFresh();
        }
        
 
    }

 }
