using System;
using UnityEngine;

[Serializable]
public class Boot : MonoBehaviour
{
	public float damage = 20;

    // Use this for initialization
	public virtual void  Start()
	{
	}

	public virtual void  Delete()
	{
		UnityEngine.Object.Destroy(this.transform.parent.gameObject);
	}

	public virtual void  hit_ground()
	{
		// Delete box collider so more snails doesn't rebound
		Invoke("delay", .1f);
	}

	public virtual void  delay()
	{
		((BoxCollider) GetComponent(typeof(BoxCollider))).enabled = false;
	}
    
	// Update is called once per frame
	public virtual void  Update()
	{
        
	}
}
