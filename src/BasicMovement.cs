/*
 * Moves the object in the XY plane each frame from the horizontal and vertical input axes, scaled
 * by Speed and frame time.
 */
using UnityEngine;

public class BasicMovement : MonoBehaviour {

	private float h;
	private float v;
	public float Speed = 5;
    private Vector3 movement = new Vector3();

	// Update is called once per frame
	void Update ()
    {
        v = Input.GetAxis("Vertical");
        h = Input.GetAxis("Horizontal");

        movement.x = h;
        movement.y = v;
        
        this.transform.position += movement * Time.deltaTime * Speed;
    }
}
