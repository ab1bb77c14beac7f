/*
 * Drives every Macek among the object's children as a group. Expand gives each a random length
 * between MinSize and MaxSize, Collapse shrinks each to length 1, and Reset restores their initial
 * shapes.
 */
using UnityEngine;

public class MacekController : MonoBehaviour
{
    public float ExpandSpeed = 5;
    public float CollapseSpeed = 10;
    public float MinSize = 3;
    public float MaxSize = 10;

    public bool ExpandOnStart;

    Macek[] macki;

    void OnEnable()
    {
        // With ExpandOnStart, every enabling resets the parts and expands them again. Unity runs
        // Awake before the first OnEnable, so macki is already filled.
        if(ExpandOnStart)
        {
            Reset();
            Expand();
        }
    }

    void Awake()
    {
        macki = gameObject.GetComponentsInChildren<Macek>();
    }

    public void Expand()
    {
        foreach (var item in macki)
        {
            item.Resize(Random.Range(MinSize, MaxSize), ExpandSpeed);
        }
    }

    public void Collapse()
    {
        foreach (var item in macki)
        {
            item.Resize(1, CollapseSpeed);
        }
    }

    public void Reset()
    {
        foreach (var item in macki)
        {
            item.Reset();
        }
    }
}
