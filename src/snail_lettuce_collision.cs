/*
 * Removes its own object when any trigger touches it, whatever that trigger's tag.
 */
using System;
using UnityEngine;

[Serializable]
public class snail_lettuce_collision : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Update()
	{
	}
}
