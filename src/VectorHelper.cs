/*
 * Static helpers that convert Vector2 and Vector3 values and lists, shift or scale list items, and
 * average points.
 */
using UnityEngine;
using System.Collections.Generic;

public class VectorHelper
{
	public static Vector3 AddVector(Vector3 v3, Vector2 v2)
	{
		return new Vector3(v3.x + v2.x, v3.y + v2.y, v3.z);
	}

	public static Vector3 Vector2to3(Vector2 v)
	{
		// The two-argument constructor sets z to 0.
		return new Vector3(v.x, v.y);
	}

	public static List<Vector2> VectorList3to2(List<Vector3> vector3List)
	{
		var vector2List = new List<Vector2>();
		foreach (var point in vector3List)
		{
			// The implicit Vector3-to-Vector2 conversion drops z.
			vector2List.Add(point);
		}
		return vector2List;
	}

	public static List<Vector3> VectorList2to3(List<Vector2> vector2List)
	{
		var vector3List = new List<Vector3>();
		foreach (var point in vector2List)
		{
			vector3List.Add(Vector2to3(point));
		}
		return vector3List;
	}

	/// <summary>
	/// Changes the given list in place and returns that same list, so every holder of the list sees
	/// the shift.
	/// </summary>
	public static List<Vector3> AddVectorToAllListItems(List<Vector3> list, Vector3 vector)
	{
		for (var i = 0; i < list.Count; i++)
		{
			list[i] = list[i] + vector;
		}
		return list;
	}

	/// <summary>
	/// Scales x only, in place; a multiplier of -1 mirrors points across the y axis, so (2,3,0)
	/// becomes (-2,3,0).
	/// </summary>
	public static List<Vector3> MirrorVectorsOnX(List<Vector3> list, float multiplier)
	{
		for (var i = 0; i < list.Count; i++)
		{
			list[i] = new Vector3(list[i].x * multiplier, list[i].y, list[i].z);
		}
		return list;
	}

	/// <summary>
	/// Returns the mean of the points, or the zero vector for an empty list; for (0,0,0) and
	/// (2,4,6) it gives (1,2,3).
	/// </summary>
	public static Vector3 GetCenterOfWeight(List<Vector3> list)
	{
		var centerOfWeight = new Vector3();

		if (list.Count == 0)
		{
			return centerOfWeight;
		}

		foreach (var vector in list)
		{
			centerOfWeight.x += vector.x;
			centerOfWeight.y += vector.y;
			centerOfWeight.z += vector.z;
		}

		centerOfWeight /= list.Count;

		return centerOfWeight;
	}

	public static Vector2 GetCenterOfWeight(List<Vector2> list)
	{
		var centerOfWeight = new Vector2();

		if (list.Count == 0)
		{
			return centerOfWeight;
		}

		foreach (var vector in list)
		{
			centerOfWeight.x += vector.x;
			centerOfWeight.y += vector.y;
		}

		centerOfWeight /= list.Count;

		return centerOfWeight;
	}
}
