/*
 * Ties an object to one index of the static Roof tables: Start fixes that index from the current
 * roof, Update recopies that entry's neighbour values, and mouse hover logs them.
 */
using UnityEngine;

public class RoofPoint : MonoBehaviour
{
   
    private int num;                // Номер края
    private int nearLess;           // Номер точки края слева
    private int nearMore;           // Номер точки края справа
    private int k; 
    
   void Start()
    {
        num = Roof.numKrajPoint[Roof.numRoof];
        
        print ("RoofPoint num" + num);          
    }

    void Update()
    {
        // Re-read every frame, so later changes to the Roof arrays show up here.
        nearLess = Roof.aPointNearLess[num];
        nearMore = Roof.aPointNearMore[num];
        k = Roof.aPointNearKonek[num];

    }

    void OnMouseOver()
    { 
        
        print	("kraj"+num + "nearLess"+nearLess+"nearMore"+nearMore + " konek" + k);


    }


}
