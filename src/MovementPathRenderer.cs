/*
 * Draws a barrel's movement path as a Vectrosity line with a cap object at each point, and removes
 * both when the barrel is destroyed. Start builds them from BarrelMovement.MovementPoints, so it
 * relies on that component's Awake having run; static barrels get no line.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class MovementPathRenderer : MonoBehaviour
{
    public Texture RenderTexture;
    public Color LineColor = Color.black;
    public float TextureScale = 3f;
    public float TextureOffset = 2f;

    private Barrel barrel;
    private List<Vector3> linePoints;
    private VectorLine movementLine;
    private List<GameObject> endCaps;

    // Use this for initialization
    void Start()
    {
        endCaps = new List<GameObject>();
        barrel = gameObject.GetComponent<Barrel>();

        if (barrel.BarrelMovement.MovementPoints == null || barrel.BarrelMovement.MovementPoints.Count == 0)
        {
            return;
        }

        // linePoints is the same List as BarrelMovement.MovementPoints, so setting z to 3 below
        // also changes that list.
        linePoints = barrel.BarrelMovement.MovementPoints;
        for (int i = 0; i < linePoints.Count; i++)
        {
            linePoints[i] = new Vector3(linePoints[i].x, linePoints[i].y, 3);
        }

        // Without a texture, the line is drawn untextured.
        if (RenderTexture == null)
        {
            movementLine = new VectorLine("LineForBarrel" + barrel.BarrelId, linePoints, 2f, LineType.Continuous, Joins.None);
        }
        else
        {
            movementLine = new VectorLine("LineForBarrel" + barrel.BarrelId, linePoints, RenderTexture, 2f, LineType.Continuous, Joins.None);
        }
        movementLine.color = LineColor;
        movementLine.textureScale = TextureScale;
        movementLine.lineWidth = 1f;
        movementLine.textureOffset = TextureOffset;
        movementLine.Draw3D();

        foreach (var item in linePoints)
        {
            // Caps are placed at z 0, while the line is at z 3, and are parented to the line's
            // draw transform.
            var endCap = Instantiate(VectrosityConfig.Instance.EndCapObj, movementLine.drawTransform);
            endCap.transform.position = new Vector3(item.x, item.y, 0f);
            endCaps.Add(endCap);
        }
    }

    public void DestroyLine()
    {
        // For static barrels, movementLine was never created and endCaps is empty.
        VectorLine.Destroy(ref movementLine);
        for(int i = 0; i < endCaps.Count; i++)
        {
            Destroy(endCaps[i]);
        }
    }
}
