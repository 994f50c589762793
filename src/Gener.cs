/*
 * Builds a countPole by countPole grid of copies of poleS, sized from the screen width, starting
 * at world point (-1.95, 1.95) and stepping 1.3 units right per column and down per row; each
 * column also gets one extra copy at its top cell.
 */
using UnityEngine;
public class Gener : MonoBehaviour
{
    public SpriteRenderer pole;
    public GameObject poleS;
    public int countPole;
    int countPoleCuad;
    // Start is called before the first frame update
    void Start()
    {
        countPoleCuad = countPole * countPole;

        // Screen.width / 46 is integer division, so 1080 pixels gives 23, and with countPole 3 the
        // cell scale is 23 / 3 ≈ 7.67, since the square root of countPoleCuad equals countPole.
        pole.transform.localScale = new Vector2(Screen.width / 46, Screen.width / 46);
        float cellScale = pole.transform.localScale.x / Mathf.Sqrt(countPoleCuad);
        poleS.transform.localScale = new Vector2(cellScale, cellScale);


        float X = -1.95f; print(pole.bounds.extents);
        float Y = 1.95f;
        for (int h = 0; h < countPole; h++)
        {
             
            GameObject topCell = Instantiate(poleS);                
                topCell.transform.position = new Vector2(X, Y);
            for (int i = 0; i < countPole; i++)
            {
                GameObject cell = Instantiate(poleS);
                
                cell.transform.position = new Vector2(X, Y);
                Y -= 1.3f;
 
            }
            Y = 1.95f;
            X += 1.3f;
        }
        

    }

    // Update is called once per frame
    void Update()
    {

    }
}
