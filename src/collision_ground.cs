/*
 * Stops a falling object when it touches the environment.
 */
using System;
using UnityEngine;

[Serializable]
public class collision_ground : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals("environment")) {
			// Sets the height to 0.6 and makes the Rigidbody kinematic, so physics stops moving
			// the object.
			this.transform.position = new Vector3(this.transform.position.x, 0.6f, this.transform.position.z);
			((Rigidbody)this.GetComponent(typeof(Rigidbody))).isKinematic = true;
		}
	}

	public virtual void Update()
	{
	}
}
