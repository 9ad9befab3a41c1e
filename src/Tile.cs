using System;

[Serializable]
public class Tile
{
	// Template of the tile, Ex: rtdl ddrl ddrr rlrr
    public string type_tile = "l";
    
	// Tile that correspond with the type when it is up down left right, that is that form will be dependent of the 4 tiles except the most aparts
    public Tile tile_up;
    public Tile tile_right;
	public Tile tile_down;
	public Tile tile_left;

	public Tile(string type, Tile up, Tile right, Tile down, Tile left)
	{
		// Types are stored in lower case, so tile_types.txt keys must be lower case to match.
		type_tile = type.ToLower();
		tile_up = up;
		tile_right = right;
		tile_down = down;
		tile_left = left;
		// assign up-down | right-left
		if (up != null)
			up.tile_down = this;
		if (right != null)
			right.tile_left = this;
		if (down != null)
			down.tile_up = this;
		if (left != null)
			left.tile_right = this;
	}
}
