using System;
using UnityEngine;

[Serializable]
public class camera : MonoBehaviour
{
	public Vector3 target;
    
	public int movementSpeed = 400;

	// Use this for initialization
	public virtual void  Start()
	{
        
	}
    
	// Update is called once per frame
	public virtual void  Update()
	{
		if (Input.GetMouseButton(1))
		{
			float h = Input.GetAxisRaw("Mouse X");
            
			// Orbits the camera around the world origin only while the right mouse button is held,
			// scaled by frame time.
			transform.RotateAround(Vector3.zero, Vector3.up, h * movementSpeed * Time.deltaTime);

			transform.LookAt(target);
		}
	}
}
