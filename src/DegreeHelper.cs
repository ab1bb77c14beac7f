/*
 * Returns the Z rotation in degrees that turns an up-facing transform at pos1 toward pos2. It
 * takes the asin of the height difference over the distance, measures it from vertical, and makes
 * it positive when pos2 is to the left. Example: (0,0) to (-3,4) gives 90 - 53.13 = 36.87.
 */
using UnityEngine;

public class DegreeHelper
{
    public static float DegreeBetween(Vector3 pos1, Vector3 pos2)
    {
        float moveDir = pos2.x < pos1.x ? 1 : -1;
        float opposite = pos2.y - pos1.y;
        float hypotenuse = Vector3.Distance(pos1, pos2);
        float sinValue = opposite / hypotenuse;
        float arcSinValue = Mathf.Asin(sinValue);
        float degreeValue = Mathf.Rad2Deg * arcSinValue;
        return (90 - degreeValue) * moveDir;
    }

}
