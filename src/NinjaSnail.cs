using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts fully transparent; make_visible is polled every physics step and switches the materials
/// to opaque once time_invisible seconds have passed.
/// </summary>
[System.Serializable]
public class NinjaSnail : Snail
{
	/* Ninja snail is the 4th type of snail-character in the game. It has regular functionality, health amount, speed etc., but the difference is that it has a cloaking skill.
	 * It is not always visible. It is invisible in the beginning, until some time has passed, and then stays visible up until the end and destruction, which possibly
	 * could be got through killing or reaching the "doom" zone - lettuce, etc. (see Snail.cs and its inherited classes for more information).
	 */

	private int time_invisible = 5; // duration of invisibility in seconds
	/// <summary>
	/// Time.time is read inside the constructor, and NinjaSnailScript.Start builds the snail, so
	/// the clock starts at Start.
	/// </summary>
	private float time_spawn; // saves time when NinjaSnail was spawned

	public bool is_visible = false;  // marks that the snail has already been made visible, so it is not done again
	public NinjaSnail(GameObject gameobject, Quaternion rotation)
	{
		// setting variables and NinjaSnail's gameObject, which is the prefab in this case
		time_spawn = Time.time;
		m_gameobject = gameobject;
		speed = 2;
		health = 20;
		after_instantiation();

		Component[] renderers; // setting transparency shader
		renderers = m_gameobject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		for (var i = 0; i < renderers.Length; i++)
		{
			SkinnedMeshRenderer renderer = renderers[i] as SkinnedMeshRenderer;
			// renderer.materials hands back instanced copies, so only this snail's look changes.
			for (var j = 0; j < renderer.materials.Length; j++)
			{
				Material mat = renderer.materials[j];
				SetupMaterialWithBlendMode(mat, "Transparent");
				Color c = mat.color;
				// Alpha zero together with premultiplied blending makes the snail invisible.
				c.a = 0;
				mat.color = c;
			}
		}
	}

	public override void handle_collision_magnifier(float damage)
	{
		set_health(health - damage);
	}

	public override void handle_collision_salt(float damage_duration, float damage_per_second)
	{
		posion_damage_duration = damage_duration;
		posion_damage_per_second = damage_per_second;
	}

	public virtual void make_visible()
	{
		if ((Time.time - time_spawn > time_invisible) && !is_visible)
		{
			Component[] renderers;
			renderers = m_gameobject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
			for (var i = 0; i < renderers.Length; i++)
			{
				SkinnedMeshRenderer renderer = renderers[i] as SkinnedMeshRenderer;
				for (var j = 0; j < renderer.materials.Length; j++)
				{
					Material mat = renderer.materials[j];
					SetupMaterialWithBlendMode(mat, "Opaque");
					Color c = mat.color;
					// Alpha stays 0 here; the opaque blend setup (One, Zero) ignores alpha, so the
					// snail shows anyway.
					c.a = 0;
					mat.color = c;
				}
			}
			is_visible = true;
		}
	}

	private void SetupMaterialWithBlendMode(Material material, string blendMode)
	{
	    switch (blendMode)
		{
	        case "Opaque":
	            material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
	            material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
	            material.SetInt("_ZWrite", 1);
	            material.DisableKeyword("_ALPHATEST_ON");
	            material.DisableKeyword("_ALPHABLEND_ON");
	            material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
	            // A renderQueue of -1 hands the order back to the shader's own queue.
	            material.renderQueue = -1;
				// Metallic values are matched on the instanced material names; any other material
				// keeps its own setting.
				if (material.name == "Eye (Instance)")
		            material.SetFloat ("_Metallic", 0.385f);
				else if (material.name == "Blade (Instance)")
		            material.SetFloat ("_Metallic", 1f);
				else if (material.name == "Handle (Instance)")
		            material.SetFloat ("_Metallic", 0.047f);
	            break;
	        case "Transparent":
	            material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
	            material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
	            material.SetInt("_ZWrite", 0);
	            material.DisableKeyword("_ALPHATEST_ON");
	            material.DisableKeyword("_ALPHABLEND_ON");
	            material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
	            material.renderQueue = 3000;
				if (material.name == "Eye (Instance)")
		            material.SetFloat ("_Metallic", 0f);
				else if (material.name == "Blade (Instance)")
		            material.SetFloat ("_Metallic", 0f);
				else if (material.name == "Handle (Instance)")
		            material.SetFloat ("_Metallic", 0f);
	            break;
	    }
	}
}
