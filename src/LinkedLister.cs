/*
 * Walks a linked list back and forth, one node per Pull. The first call returns the first node;
 * later calls move toward the end, reverse, and move back. currentPointIndex counts the nodes
 * visited in the current sweep, and the direction flips when it equals Count.
 */
using UnityEngine;
using System.Collections.Generic;

public class LinkedLister<T>
{
    private LinkedListNode<T> currentNode;
    private int currentPointIndex;
    private bool listEnumeratingForward;

    private LinkedList<T> linkedList;

    public LinkedLister(LinkedList<T> linkedList)
    {
        this.linkedList = linkedList;

        // Pull starts from First, which an empty list does not have, so an empty list is rejected
        // here.
        if (linkedList.Count == 0)
        {
            Debug.Log("List of points is empty");
            throw new UnityException("List of points is empty");
        }

        currentPointIndex = 0;

        listEnumeratingForward = true;
    }

    public T Pull()
    {
        if (currentNode == null)
        {
            currentNode = linkedList.First;
            currentPointIndex++;
            return currentNode.Value;
        }

        // With A, B, C the calls give A, B, C, B, A, B. The index reaches 3 at C, and the flip
        // sets it to 1 and then 2 as the walk turns back.
        if (currentPointIndex == linkedList.Count)
        {
            listEnumeratingForward = !listEnumeratingForward;

            currentPointIndex = 1;
        }
        currentPointIndex++;

        // A list of one item has no neighbour, so that item repeats.
        currentNode = (listEnumeratingForward ? currentNode.Next : currentNode.Previous) ?? currentNode;
        return currentNode.Value;
    }
}
