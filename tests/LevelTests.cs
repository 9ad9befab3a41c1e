/*
 * Checks that global_gameobject, when started, reads every level folder under streamingAssetsPath
 * and builds one inactive board per level under itself. Tile letters choose the model and its
 * turn, and rocks alone block navigation. The lettuce and spawnpoints are placed from the tile
 * grid. A second test builds a temporary assets folder to show that a non-square level is logged
 * and left empty while the other levels still load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Creating the tagged holder and running one frame lets its Start load the levels.
	/// </summary>
	static global_gameobject LoadLevels()
	{
		GameObject holder = new GameObject("GlobalGameObject") { tag = "globalgameobject" };
		global_gameobject global = holder.AddComponent<global_gameobject>();
		Host.Frame();
		return global;
	}

	/// <summary>
	/// Captures everything written to the console during the action, which includes Debug.Log
	/// output. The finally block restores the original writer even if the action throws.
	/// </summary>
	static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}

	[Fact]
	public void Start_loads_and_builds_every_shipped_level()
	{
		global_gameobject global = LoadLevels();
		// Names are sorted so that the load order does not matter.
		Assert.Equal(new[] { "Garden", "Meadow" }, global.mapList.Select(m => m.m_level_name).OrderBy(n => n));
		Dictionary<char, (string model, float turn)> models = new Dictionary<char, (string, float)>
			{ ['g'] = ("grass(Clone)", 0), ['f'] = ("flower4(Clone)", 90), ['r'] = ("rock(Clone)", 180) };
		for (int index = 0; index < global.mapList.Count; index++)
		{
			Map map = global.mapList[index];
			Transform board = map.m_parent_gameobject.transform;
			Assert.False(map.m_parent_gameobject.activeSelf);
			Assert.Same(global.transform, board.parent);
			// Boards sit 200 apart along x, in list order.
			Near(new Vector3(index * 200, 0, 0), board.position);
			int size = map.m_map_size;
			// For size 5, middle is 2, so tiles run from -4 to 4 in steps of 2 on each axis.
			float middle = (size - 1) / 2f;
			// One child per tile, plus the lettuce as the last child.
			Assert.Equal(size * size + 1, board.childCount);
			for (int i = 0; i < size; i++)
				for (int j = 0; j < size; j++)
				{
					Transform tile = board.GetChild(i * size + j);
					(string model, float turn) = models[map.m_tiles[j][i].type_tile[0]];
					Assert.Equal(model, tile.gameObject.name);
					Near(Quaternion.Euler(0, turn, 0) * new Vector3(0, 0, 1), tile.rotation * new Vector3(0, 0, 1));
					Near(new Vector3(index * 200 + (j - middle) * 2, 0, (i - middle) * 2), tile.position);
					NavMeshObstacle obstacle = tile.GetComponent<NavMeshObstacle>();
					Assert.Equal(model == "rock(Clone)", obstacle != null);
					if (obstacle != null)
						Near(10, obstacle.size.y);
				}
			Transform lettuce = board.GetChild(size * size);
			Assert.Same(map.m_lettuce.transform, lettuce);
			// The lettuce sits at the board centre, 3.3 high.
			Near(new Vector3(index * 200, 3.3f, 0), lettuce.position);
			for (int k = 0; k < map.m_spawnpoints.Count; k++)
			{
				// A spawnpoint's "y" gives the first m_tiles index and "x" gives the second, and
				// it must be on grass or flower.
				int row = map.m_spawnpoints[k]["y"], column = map.m_spawnpoints[k]["x"];
				Assert.Contains(map.m_tiles[row][column].type_tile[0], "gf");
				Vector3 tile = board.GetChild(column * size + row).position;
				// The location is the tile's position with the board's x offset removed, at a
				// height of 0.5.
				Near(new Vector3(tile.x - index * 200, 0.5f, tile.z), map.get_spawnpoint_location(k));
			}
		}
		// test() prints the grid, and each line is split on '|'.
		string[] grid = Logged(global.mapList.Single(m => m.m_level_name == "Garden").test).Split('\n');
		Assert.Equal("ggggg", grid[0].Split('|')[0]);
		Assert.Equal("rgggg", grid[1].Split('|')[1]);
		Assert.Equal("grggf", grid[2].Split('|')[1]);
	}

	[Fact]
	public void A_level_that_is_not_square_is_refused_and_the_others_load()
	{
		// A temporary assets folder holds a 3-by-2 level "Bad", a copy of Garden as "Good" and the
		// shared tile_types.txt.
		string assets = Path.Combine(Path.GetTempPath(), "levels-" + Guid.NewGuid());
		Directory.CreateDirectory(Path.Combine(assets, "Levels", "Bad"));
		File.WriteAllText(Path.Combine(assets, "Levels", "Bad", "level.txt"), "ggg\nggg\n");
		File.Copy(Path.Combine(Application.streamingAssetsPath, "tile_types.txt"), Path.Combine(assets, "tile_types.txt"));
		Directory.CreateDirectory(Path.Combine(assets, "Levels", "Good"));
		foreach (string file in new[] { "level.txt", "info.txt" })
			File.Copy(Path.Combine(Application.streamingAssetsPath, "Levels", "Garden", file), Path.Combine(assets, "Levels", "Good", file));
		Application.streamingAssetsPath = assets;

		global_gameobject global = null;
		// The bad level is logged as invalid and keeps no tiles, while Good still loads its 5
		// rows.
		Assert.Contains("INVALID MAP!", Logged(() => global = LoadLevels()));
		Assert.Empty(global.mapList.Single(m => m.m_level_name == "Bad").m_tiles);
		Assert.Equal(5, global.mapList.Single(m => m.m_level_name == "Good").m_tiles.Count);
		Directory.Delete(assets, true);
	}
}
