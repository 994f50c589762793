/*
 * Holds the hero sprites in statics: Start copies the inspector list into SLSprite, and sp is the
 * current sprite, which GetSprite(int) and both SetSprite overloads replace; an index out of range
 * throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class SELLECT : MonoBehaviour
{
    static Sprite sp;
    public List<Sprite> LSprite = new List<Sprite>();
    public static List<Sprite> SLSprite = new List<Sprite>();
     void Start()
    {
        SLSprite = LSprite;
        
    }
    public static Sprite GetSprite()
    {
        return sp;
    }
    public static Sprite GetSprite(int ind)
    {
        sp = SLSprite[ind];
        return SLSprite[ind] ;
        
    }
    public static void SetSprite(Sprite sprit)
    {
        sp = sprit;
    }
    public static void SetSprite(int sprit)
    {
        sp = SLSprite[sprit];
    }
}
