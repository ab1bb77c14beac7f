/*
 * Holds one shared TouchController, destroying later copies, so other code can reach the
 * SimpleInput it references.
 */
using UnityEngine;

public class TouchController : MonoBehaviour {
	public SimpleInput Input;

	public static TouchController Instance;

	void Awake()
	{
		//Destroy duplicates
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
