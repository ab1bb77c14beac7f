/*
 * Spawns Storm at this object and moves it toward a target through its MoveTowardsAndDie
 * component.
 */
using UnityEngine;

public class StormStriker : MonoBehaviour
{
	public GameObject Storm;
	public void Strike(Vector3 target)
	{
		var storm = Instantiate(Storm, transform.position, transform.rotation);
		storm.GetComponent<MoveTowardsAndDie>().Move(target, transform.position);
	}

}
