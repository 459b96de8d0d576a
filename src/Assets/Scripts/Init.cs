/*
 * At start, runs an empty loop from 1 to 4 and starts a coroutine that only waits for the end of
 * the frame. sBlock bundles four ints, a number and a parent array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Init : MonoBehaviour
{

    public GameObject Block;

    void Start()
    {
        int num;

        for (num = 1; num <= 4; num++)
        {

        }
        StartCoroutine(CreateFirstBlock());
    }
    IEnumerator CreateFirstBlock()
    {
        yield return new WaitForEndOfFrame();

    }



    void Update()
    {

    }
    struct sBlock
    {
        int x1, y1, x2, y2;
        int num;
        int[] parent;
        /// <summary>
        /// Allocates four parent slots; without this call, a default sBlock keeps parent null.
        /// </summary>
        void init()
        {
            parent = new int[4];
        }
    }


}
