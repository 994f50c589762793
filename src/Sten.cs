/*
 * Places four walls, picked at random from four pools, just beyond the screen edges. On ReFresh it
 * runs Ref, which pushes the walls outward, swaps in new random picks farther out and pulls those
 * in until they rest at the edges. It also moves and shows the coin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Sten : MonoBehaviour
{
    public GameObject mani;
    public Transform[] STENIBOKAL;
    public Transform[] STENIBOKAR;
    public Transform[] STENIVERH;
    public Transform[] STENINIZ;
    /// <summary>
    /// Slot 0 sits on the positive-x edge, 1 on the negative-x edge, 2 on the top edge and 3 on the
    /// bottom edge.
    /// </summary>
    Transform[] Ste = new Transform[4];
    
    int SB;
    int SV;
    int SB1;
    int SV1;
    Animator anim;
    Vector2 w;

    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
    }
    void Start()
    {
        Ste[0] = STENIBOKAL[Random.Range(0, STENIBOKAL.Length)];
        Ste[1] = STENIBOKAR[Random.Range(0, STENIBOKAR.Length)];
        Ste[2] = STENIVERH[Random.Range(0, STENIVERH.Length)];
        Ste[3] = STENINIZ[Random.Range(0, STENINIZ.Length)];
        // w is the screen's top-right corner in world space; its negated coordinates give the
        // opposite edges, and each wall is set 0.2 units outside.
        w = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)); //преобразует точку пространства экрана в координаты точки мира
        Ste[0].position = new Vector2(w.x + 0.2f, 0);
        Ste[1].position = new Vector2(-w.x - 0.2f, 0);
        Ste[2].position = new Vector2(0, w.y + 0.2f);
        Ste[3].position = new Vector2(0, -w.y - 0.2f);
    }
    public void ReFresh()
    {
        Ste[0].position = new Vector2(w.x + 0.2f, 0);
        Ste[1].position = new Vector2(-w.x - 0.2f, 0);
        Ste[2].position = new Vector2(0, w.y + 0.2f);
        Ste[3].position = new Vector2(0, -w.y - 0.2f);
        StartCoroutine(Ref());

    }
    public void ManiRefresh()
    {
        // The int overload of Random.Range excludes its maximum, so x is one of -2, -1, 0 or 1,
        // while y is any float from -3.5 to 3.5.
        mani.transform.position = new Vector2(Random.Range(-2, 2), Random.Range(-3.5f, 3.5f));
        mani.SetActive(true);
    }


    IEnumerator Ref()
    {

        // Each step scales every wall's position by 1.01, moving it outward along its axis; with
        // w.x at 2.8, slot 0 goes from 3.0 past 4.1 in 32 steps, at most one step per frame.
        while (Ste[0].position.x <= w.x + 1.3f )
        {
            yield return new WaitForSeconds(0.0001f);
            Ste[0].position = Ste[0].position+(Ste[0].position* 0.01f);
            Ste[1].position = Ste[1].position + (Ste[1].position * 0.01f);
            Ste[2].position = Ste[2].position + (Ste[2].position * 0.01f);
            Ste[3].position = Ste[3].position + (Ste[3].position * 0.01f);
        }
        Ste[0] = STENIBOKAL[Random.Range(0, STENIBOKAL.Length)];
        Ste[1] = STENIBOKAR[Random.Range(0, STENIBOKAR.Length)];
        Ste[2] = STENIVERH[Random.Range(0, STENIVERH.Length)];
        Ste[3] = STENINIZ[Random.Range(0, STENINIZ.Length)];
        Ste[0].position = new Vector2(w.x + 1.3f, 0);
        Ste[1].position = new Vector2(-w.x - 1.3f, 0);
        Ste[2].position = new Vector2(0, w.y + 1.9f);
        Ste[3].position = new Vector2(0, -w.y - 1.9f);
        // The new walls shrink by 2% per step; from 4.1 the loop stops after 16 steps, near 2.97.
        while (Ste[0].position.x >= w.x + 0.2f)
        {
            yield return new WaitForSeconds(0.0001f);
            Ste[0].position = Ste[0].position - (Ste[0].position * 0.02f);
            Ste[1].position = Ste[1].position - (Ste[1].position * 0.02f);
            Ste[2].position = Ste[2].position - (Ste[2].position * 0.02f);
            Ste[3].position = Ste[3].position - (Ste[3].position * 0.02f);
        }
        

    }

}
