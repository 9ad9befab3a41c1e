using System;
using UnityEngine;

[Serializable]
public class get_snail_object : MonoBehaviour
{
	/// <summary>
	/// Typed as object so either snail model can be stored here.
	/// </summary>
	public object snail;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
