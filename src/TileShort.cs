using UnityEngine;

/// <summary>
/// What Game.ReshaffleFeild keeps of a tile while it shuffles the field: its id, letter index,
/// position and cost.
/// </summary>
public class TileShort
{
	public int Id;
	public int Index;
	public Vector3 Pos;
	public int Cost;

	public TileShort(int id, int index, int fieldX, int fieldY, Vector3 pos, string value, int cost)
	{
		Id = id;
		Index = index;
		Pos = pos;
		Cost = cost;
	}
}
