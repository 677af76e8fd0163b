using System.Collections;

/// <summary>
/// One song of the juke box: songs holds its note entries as strings, in order.
/// </summary>
public class Music {
	public string name;
	public string leaderboard;
	public ArrayList songs;
}
