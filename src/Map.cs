using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SimpleJSON;

[Serializable]
public class Map
{
	// Name of level
	public string m_level_name;

	// Lettuce represtation in 3D
	public GameObject m_lettuce;
    
	// Lettuce amount health to defend
	public float m_lettuce_health = 100;

	// List with positions to place snails
	public List<Dictionary<string, int>> m_spawnpoints = new List<Dictionary<string, int>>();

    // List with the texts extracted from the file level.txt ex ["uu", "ul"]
	public List<List<Tile>> m_tiles_from_file = new List<List<Tile>>();
    
	// List of tiles for the level, [[x1,y1...yn],...[xn,y1...yn]]
	public List<List<Tile>> m_tiles = new List<List<Tile>>();
    
	// GameObject that represents the level, that contains the tiles
	public GameObject m_parent_gameobject;

	// The variable that stores the size of the map or level of the tiles
	public int m_map_size;
    
	// Path that contains the first tile created
	private string path_tiles = "Hangry Snails Assets/";

	// For each type of tiles, contains the path and rotation for it
	private Dictionary<string, Dictionary<string, string>> dict_tiles = new Dictionary<string, Dictionary<string, string>>();
    
	// @param name_level = Name of the file level
	public Map(string name_level)
	{
		// If the level is invalid, nothing is built and m_tiles stays empty.
		m_level_name = name_level;
		List<string> array_level = read_level();
		if (array_level == null)
			Debug.Log("INVALID MAP!");
		else
		{
			string info_level = read_info_level();
			
			add_tiles(array_level);
			add_info_level(info_level);
		}
	}

	// Function that reads the file level and storages in a list
	public virtual List<string> read_level()
	{
		string path = Application.streamingAssetsPath + "/Levels/" + m_level_name + "/level.txt";
		// Throws if level.txt is missing.
		using StreamReader reader = new StreamReader(path);
		int example_length = 0;
		List<string> tiles_x = new List<string>();
		while (!reader.EndOfStream)
		{
			string line = reader.ReadLine();
			line = line.Trim();
			tiles_x.Add(line);
			if (example_length == 0)
				example_length = line.Length;
			else
			{
				// Every line must have the same length as the first, otherwise the level is
				// rejected.
				if (example_length != line.Length)
					return null;
			}
		}
		// The grid must be square. Example: 5 lines of 5 characters are accepted, while 5 lines of
		// 6 characters return null.
		return (example_length == tiles_x.Count ? tiles_x : null);
	}
    
	// Function that reads the file info and storages in a string
	public virtual string read_info_level()
	{
		string path = Application.streamingAssetsPath + "/Levels/" + m_level_name + "/info.txt";
		using StreamReader reader = new StreamReader(path);
		return reader.ReadToEnd();
	}

    
    // Recibe la lista del Load Level, le vas pasandp los datos de la matriz
	// Si tenie un elemento arriba de arriba, yo a ti
	public virtual void add_tiles(List<string> array_level)
	{
        //  Cada fila del nivel
		m_map_size = array_level.Count;
		// Takes the row count as the size of both sides, which relies on read_level having
		// enforced a square grid.
		for (int i = 0; i < m_map_size; i++)
		{
            //  Se guarda
			string x_axis_tiles = array_level[i];
			List<Tile> y_axis = new List<Tile>();
			for (int j = 0; j < m_map_size; j++)
			{
                //  La Fila guardamos
                string type_tile = x_axis_tiles[j].ToString();
                // Each tile is linked only to its up and left neighbours; the Tile constructor
                // fills in their down and right links back to it.
                Tile up = null;
                if (i > 0)
                    up = m_tiles_from_file[i - 1][j];
                Tile left = null;
                if (j > 0)
                    left = y_axis[j - 1];
				Tile tile = new Tile(
					type_tile,
					up,
					null,
					null,
					left);
				y_axis.Add(tile);
			}
            // Lo guardamos en la lista
			m_tiles_from_file.Add(y_axis);
		}
        // List of texts in files up into list of lists tile <list>
		create_full_tiles();
	}

	// Fills m_tiles: each type is the tile's own letter followed by the letters of its up, right,
	// down and left neighbours; a side at the board's edge takes the tile's own letter
	public virtual void create_full_tiles()
	{
		for (int i = 0; i < m_map_size; i++)
		{
			List<Tile> y_axis = new List<Tile>();
			for (int j = 0; j < m_map_size; j++)
			{
				Tile from_file = m_tiles_from_file[i][j];
				string full_type = from_file.type_tile;
				foreach (Tile side in new Tile[] {from_file.tile_up, from_file.tile_right, from_file.tile_down, from_file.tile_left})
					full_type += (side == null ? from_file.type_tile : side.type_tile);
				Tile up = null;
				if (i > 0)
					up = m_tiles[i - 1][j];
				Tile left = null;
				if (j > 0)
					left = y_axis[j - 1];
				y_axis.Add(new Tile(full_type, up, null, null, left));
			}
			m_tiles.Add(y_axis);
		}
	}
    
	// Function that adds extras info to the map
	// @param info_level = String that contains the info of the file in JSON format
	public virtual void add_info_level(string info_level)
	{
		//info_file = { "lettuce_health": 100, "spawnpoints": [{ "x": 3, "y": 3 }, { "x": 4, "y": 0 }] }
		JSONNode info_file = JSON.Parse(info_level);
		// Numbers are read as strings and converted, so non-integer values make int.Parse throw.
		m_lettuce_health = int.Parse((string) info_file["lettuce_health"]);
		JSONNode temp_arr = info_file["spawnpoints"];
		for (int i = 0; i < temp_arr.Count; i++)
		{
			JSONNode temp = temp_arr[i];
			Dictionary<string, int> temp_dict = new Dictionary<string, int>();
			temp_dict["x"] = int.Parse((string) temp["x"]);
			temp_dict["y"] = int.Parse((string) temp["y"]);
			m_spawnpoints.Add(temp_dict);
		}
	}
    
	
 // Generates GameObject map with tiles
	public virtual GameObject create()
	{
		m_parent_gameobject = new GameObject(m_level_name);
		create_map_types();
		int tile_size = 2;
		// Offset that centres the grid on the origin. Example: size 5 gives 2, so indices 0 to 4
		// map to -2 to 2, times tile_size 2 gives -4 to 4.
		float mitad_map = m_map_size * 1.0f/2 - 0.5f;
		for (int i = 0; i < m_map_size; i++)
		{
			for (int j = 0; j < m_map_size; j++)
			{
				// Reads m_tiles, not m_tiles_from_file, so create_full_tiles must have filled it
				// with every type found in tile_types.txt, or the dictionary lookup throws.
				Tile temp_tile = m_tiles[j][i];
				Vector3 temp_pos = new Vector3((j - (mitad_map)), 0, (i - (mitad_map))) * tile_size;
				Dictionary<string, string> dict_tile = dict_tiles[temp_tile.type_tile];
                
				// Make one tile
				GameObject obj_prefab = UnityEngine.Object.Instantiate(Resources.Load(dict_tile["tile"]), temp_pos, Quaternion.Euler(0, int.Parse(dict_tile["rot"]), 0)) as GameObject;
				obj_prefab.tag = "environment";
				obj_prefab.AddComponent<BoxCollider>();
                
				// Add the NavMeshObstacle depending on the type of tile
				if (dict_tile["tile"] != path_tiles + "grass" && dict_tile["tile"] != path_tiles + "flower4")
				{
					NavMeshObstacle obstacle = obj_prefab.AddComponent<NavMeshObstacle>();
					int obstacle_height = 10;
					obstacle.size = new Vector3(obstacle.size.x, obstacle_height, obstacle.size.z);
					obstacle.carving = true;
				}
				obj_prefab.transform.parent = m_parent_gameobject.transform;
			}
		}
		// Add the lettuce
		m_lettuce = UnityEngine.Object.Instantiate(Resources.Load("Models/prefab_lettuce"), new Vector3(0, 3.3f, 0), Quaternion.Euler(270, 0, 0)) as GameObject;
		m_lettuce.transform.localScale = new Vector3(400, 400, 400);
		m_lettuce.transform.parent = m_parent_gameobject.transform;
		return m_parent_gameobject;
    }

	public virtual Vector3 get_random_spawnpoint_location()
	{
		// Throws if the level has no spawnpoints.
		return get_spawnpoint_location(UnityEngine.Random.Range(0, m_spawnpoints.Count));
	}

	public virtual Vector3 get_spawnpoint_location(int index)
	{
		// get spawnpoint from, x - [0..n]
		float mitad_map = m_map_size * 1.0f/2 - 0.5f;
		Dictionary<string, int> point = m_spawnpoints[index];
		// Spawnpoint y drives world x and x drives world z, as row and column do for the tiles.
		return new Vector3(2 * (point["y"] - mitad_map), 0.5f, 2 * (point["x"] - mitad_map));
	}

	public virtual void  test()
	{
		string s = string.Empty;
		for (int i = 0; i < m_tiles.Count; i++)
		{
            
			List<Tile> m = m_tiles[i];
			string yy = string.Empty;
			for (int j = 0; j < m.Count; j++)
				yy = yy + m_tiles[i][j].type_tile + "|";
			s = s + yy + "\n";
            
		}
		Debug.Log(s);
        
	}
    
	// Function that reads info of tile_types file and saves in a dictionarys
	public virtual void  create_map_types()
	{
		string path = Application.streamingAssetsPath + "/tile_types.txt";
		using StreamReader reader = new StreamReader(path);
		while (!reader.EndOfStream)
		{
			string line = reader.ReadLine();
			if (line != string.Empty)
			{
				// Lines are tab-separated as type, model name and rotation in degrees; shorter
				// lines throw.
				string[] columns = line.Split(new char[] {'\t'});
                
				Dictionary<string, string> temp_dict = new Dictionary<string, string>();
				temp_dict["tile"] = path_tiles + columns[1];
				temp_dict["rot"] = columns[2];
				dict_tiles[columns[0]] = temp_dict;
			}
		}
	}
}
