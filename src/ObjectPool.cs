/*
 * Creates Size inactive copies of PoolObject under Parent (or this object) on wake, then hands
 * them out one at a time through Next via a ListLooper over that list, so objects are reused
 * instead of created during play.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    public GameObject PoolObject;

    public int Size;

    public Transform Parent;

    List<GameObject> objectList;
    ListLooper<GameObject> objectFeed;

    // Use this for initialization
    void Awake()
    {
        objectList = new List<GameObject>();
        // The list must be filled before the looper is built over it.
        FillThePool();

        objectFeed = new ListLooper<GameObject>(objectList, ListLooper<GameObject>.LoopType.Continous);
    }

    void FillThePool()
    {
        if (Parent == null)
        {
            Parent = transform;
        }

        for (int i = 0; i < Size; i++)
        {
            var newObj = Instantiate(PoolObject, Parent);
            newObj.SetActive(false);

            objectList.Add(newObj);
        }
    }


    public GameObject Next()
    {
        GameObject retVal = objectFeed.Pull();
        // The caller receives the object switched off and must activate it itself.
        retVal.SetActive(false);
        return retVal;
    }
}
