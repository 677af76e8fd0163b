using Parse;
using UnityEngine;

public class BlockInfo{
	public int row;
	public int col;
	public int value;
	public int score;
}

public class LEVEL
{
	public const int SLOW = 0;
	public const int MEDIUM = 1;
	public const int FAST=2;
	public const int FAST2 = 3;
}

/// <summary>
/// Difficulty values start at 1; Block compares m_difficult against these to choose which rows to
/// show.
/// </summary>
public class DIFFICULT
{
	public const int EASY = 1;
    public const int MEDIUM = 2;
	public const int HARD = 3;
    public const int ADVANCED = 4;

}
