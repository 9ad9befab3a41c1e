/*
 * Sets up the chosen level and spawns snails over time. Start takes the active map from the global
 * object, resets its parent to no rotation at the origin and shows it. Update adds up frame time
 * until next_enemy_spawn is reached. Then it rolls a random number against spawn_rate, and on a 0
 * while the game runs it spawns one of four snail types at a random spawnpoint.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevel : MonoBehaviour
{
	public int glob_level;
    
	public int glob_spacing = 2;
    
	private Map glob_map;
    
	string[] types_snail = new string[]{"normal", "tank", "ninja", "snailocopter"};
    
	float spawn_rate = 20;
    
	float last_enemy_spawn = 0;
    
	float next_enemy_spawn = 0.1f;

	// Use this for initialization

    public virtual void Start()
    {
        // Needs a tagged globalgameobject whose mapList holds active_map_index.
        glob_level = ((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).active_map_index;
        glob_map = ((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).mapList[glob_level];
        glob_map.m_parent_gameobject.transform.rotation = Quaternion.identity;
        glob_map.m_parent_gameobject.transform.position = new Vector3(0, 0, 0);
        glob_map.m_parent_gameobject.SetActive(true);
	}
    
	// Update is called once per frame
    public virtual void Update()
    {
        if (last_enemy_spawn >= next_enemy_spawn)
        {
            last_enemy_spawn = 0;

            // The int Range leaves out its upper bound, so a rate of 20 gives a 1 in 20 chance on
            // each check, and a check comes about every 0.1 s. The cast truncates: after 1000
            // checks the rate is near 19 and the chance is 1 in 19. Once the cast gives 1, every
            // check spawns.
            int random_spawn = UnityEngine.Random.Range(0, (int) spawn_rate);
            if (Time.timeScale != 0 && random_spawn == 0)
            {
                Vector3 associated_position = glob_map.get_random_spawnpoint_location();
                // Each of the four types is equally likely.
                String type_of_snail = types_snail[UnityEngine.Random.Range(0, types_snail.Length)];
                if (type_of_snail == "normal")
                {
                    GameObject snail = Instantiate(Resources.Load("Models/prefab_snail_normal"), associated_position, Quaternion.Euler(0, 270, 0)) as GameObject;
                    snail.tag = "enemy";
                }
                else if (type_of_snail == "tank")
                {
                    GameObject snail = Instantiate(Resources.Load("Models/prefab_snail_tank"), associated_position, Quaternion.Euler(0, 270, 0)) as GameObject;
                    snail.tag = "enemy";
                }
                else if (type_of_snail == "ninja")
                {
                    GameObject snail = Instantiate(Resources.Load("Models/prefab_snail_ninja"), associated_position, Quaternion.Euler(0, 270, 0)) as GameObject;
                    snail.tag = "enemy";
                }
                else if (type_of_snail == "snailocopter")
                {
                    // The flying type starts raised to y 5.5 instead of the spawnpoint's 0.5.
                    associated_position.y = 5.5f;
                    GameObject snail = Instantiate(Resources.Load("Models/prefab_snail_snailocopter"), associated_position, Quaternion.Euler(0, 270, 0)) as GameObject;
                    snail.tag = "enemy";
                }
            }
            // Runs after every check, whether or not a snail spawned, so the odds slowly rise.
            spawn_rate -= 0.001f;
        }
        else
        {
            last_enemy_spawn += Time.deltaTime;
        }
    }
}
