/*
 * Plays the whole game through Player's scene builders and command interpreter, then checks the
 * state reached by MainManager, the Block cells, MusicManager, SoundManager and the window labels.
 * Every test starts with Boot, which resets the saved preferences, the remote config values, any
 * leftover GameCount and the quit flag, then rebuilds the scenes. Parallel runs are turned off
 * because all of this is process-wide static state. Time moves through Player.Do, which runs
 * frames, or through Host.Frame directly.
 */
using System.Collections.Generic;
using System.Linq;
using Parse;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays through the scenes as example/ builds them, with the settings it sets.</summary>
public class GameTests
{
	/// <summary>
	/// Defaults are arcade mode, advanced difficulty, slow level, sound and music on, the first
	/// song and English. A null version leaves the config empty.
	/// </summary>
	static MainManager Boot(MODE mode = MODE.ARCADE, int difficult = DIFFICULT.ADVANCED, string version = null)
	{
		PlayerPrefs.SetInt("Mode", (int)mode);
		PlayerPrefs.SetInt("Level", LEVEL.SLOW);
		PlayerPrefs.SetInt("Difficult", difficult);
		PlayerPrefs.SetInt("Sound", 1);
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetInt("Song", 0);
		PlayerPrefs.SetString("Language", "English");
		ParseConfig.values.Clear();
		if (version != null) ParseConfig.values["version"] = version;
		// Removing every GameCount from earlier boots keeps game counts from carrying over between
		// tests.
		foreach (GameCount count in Object.FindObjectsOfType(typeof(GameCount))) Object.Destroy(count.gameObject);
		Host.quit = false;
		Player.Boot();
		// Clips played while booting are dropped so that each test counts only its own.
		Host.played.Clear();
		return MainManager.Instance;
	}

	static IEnumerable<Block> Blocks()
	{
		// Cells are yielded row by row, so Tile returns the first match in that order.
		for (int i = 0; i < 16; i++) yield return GameObject.Find("Block" + i / 4 + i % 4).GetComponent<Block>();
	}

	/// <summary>
	/// Tile gives null when no cell holds the value; WaitFor relies on Unity's bool test treating
	/// that as false.
	/// </summary>
	static Block Tile(int value) { return Blocks().FirstOrDefault(b => b.value == value); }

	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	static void Tap(Object target) { Player.Do("tap " + target.name); }

	static void Start() { Tap(Tile(Block.TILE_START)); }

	/// <summary>Runs frames until a tile holds value, and returns it.</summary>
	static Block WaitFor(int value)
	{
		// This gives up after 100 frames and then returns null.
		for (int i = 0; i < 100 && !Tile(value); i++) Host.Frame();
		return Tile(value);
	}

	static void Lose()
	{
		Start();
		// Right after the start tap, tapping the first off cell is a wrong tap.
		Tap(Tile(Block.TILE_OFF));
	}

	[Fact]
	public void BootLoadsMainWithOneStartTile()
	{
		MainManager main = Boot();
		Assert.Equal("Main", Host.loadedLevel);
		Assert.Equal(STATE.READY, main.state);
		Assert.Single(Blocks(), b => b.value == Block.TILE_START);
		Assert.Equal('S', Player.Cell(Tile(Block.TILE_START).gameObject));
	}

	[Fact]
	public void ArcadeRoundPlaysTheNotesInOrderAndTheEndTileWins()
	{
		MainManager main = Boot();
		Start();
		Assert.Equal(STATE.PLAYING, main.state);
		Tap(WaitFor(Block.TILE_ON_ACTIVE));
		// The first active tap plays one clip, scores 1 and shows "Perfect".
		Assert.Equal(new[] { "Sounds/c5" }, Host.played);
		Assert.Equal(1, main.score);
		Assert.Equal("Perfect", Text("EffectScore"));
		Host.played.Clear();
		Tap(WaitFor(Block.TILE_ON_ACTIVE));
		Assert.Equal(new[] { "Sounds/c5" }, Host.played);
		// Each active tile is tapped as it appears, with a frame run otherwise, until an end tile
		// shows. The score of 14 matches the 14 notes before "end" in the first song.
		for (int i = 0; i < 1000 && !Tile(Block.TILE_END); i++) {
			Block active = Tile(Block.TILE_ON_ACTIVE);
			if (active) Tap(active); else Host.Frame();
		}
		Tap(Tile(Block.TILE_END));
		Assert.Equal(STATE.RESULT, main.state);
		Assert.Equal(14, main.score);
		Assert.Equal("board_twinkle 14", Host.reported);
		Host.Frame();
		Assert.Equal("VICTORY!", Text("ResultText"));
		Assert.Null(GameObject.Find("FailWindow"));
	}

	[Fact]
	public void ArcadeLosesOnAnExpiredActiveTileOrAnEarlyTapOrAWrongTap()
	{
		MainManager main = Boot();
		Start();
		Block active = WaitFor(Block.TILE_ON_ACTIVE);
		// Waiting 0.1 s past DISAPEAR lets the active tile outlive its time.
		Player.Do("wait " + (main.DISAPEAR + 0.1f));
		Assert.Equal(STATE.RESULT, main.state);
		Assert.Equal(Block.TILE_ERROR, active.value);
		Assert.Equal('X', Player.Cell(active.gameObject));

		main = Boot();
		Start();
		WaitFor(Block.TILE_ON_ACTIVE);
		// A lit tile that shows up after the active one is tapped ahead of its turn.
		Block early = WaitFor(Block.TILE_ON);
		Tap(early);
		Assert.Equal(Block.TILE_ERROR, early.value);
		Assert.Equal(STATE.RESULT, main.state);

		main = Boot();
		Start();
		Block off = Tile(Block.TILE_OFF);
		Tap(off);
		Assert.Equal(Block.TILE_ERROR, off.value);
		Assert.True(main.isGameOver);
	}

	[Fact]
	public void ZenLosesOnAnExpiredLitTile()
	{
		MainManager main = Boot(MODE.ZEN);
		Start();
		Player.Do("wait 4.5");
		Assert.Equal(STATE.RESULT, main.state);
		Assert.Single(Blocks(), b => b.value == Block.TILE_ERROR);
	}

	[Fact]
	public void RandomPlaysAnotherSongAndTurnsExpiredTilesOff()
	{
		MainManager main = Boot(MODE.RANDOM);
		Start();
		Assert.Equal("Arirang", MusicManager.Instance.Song);
		WaitFor(Block.TILE_ON_ACTIVE);
		Block lit = WaitFor(Block.TILE_ON);
		// With the song's notes used up, no new tile takes the cell again.
		while (MusicManager.Instance.NextNote() != "none") { }
		Player.Do("wait " + (main.DISAPEAR + 0.1f));
		Assert.Equal(Block.TILE_OFF, lit.value);
		Assert.Equal(STATE.PLAYING, main.state);
	}

	[Fact]
	public void FreeTapsPlayTheNextNotesAndTheEndWins()
	{
		MainManager main = Boot(MODE.FREE);
		Start();
		// In free mode any cell plays the next note. Six taps, then the seventh on Block33 is
		// checked alone. Seven more keep the game going, and the fifteenth, after 14 notes, ends
		// it.
		for (int i = 0; i < 6; i++) Player.Do("tap Block00");
		Host.played.Clear();
		Player.Do("tap Block33");
		Assert.Equal(new[] { "Sounds/g5", "Sounds/c6" }, Host.played);
		for (int i = 0; i < 7; i++) Player.Do("tap Block00");
		Assert.Equal(STATE.PLAYING, main.state);
		Player.Do("tap Block00");
		Assert.Equal(STATE.RESULT, main.state);
	}

	[Fact]
	public void EasyPutsTilesInRowOneOnly()
	{
		Boot(MODE.ARCADE, DIFFICULT.EASY);
		Start();
		Player.Do("wait 2.5");
		List<Block> lit = Blocks().Where(b => b.value != Block.TILE_OFF).ToList();
		Assert.Equal(2, lit.Count);
		// Easy lights exactly two cells after 2.5 s, both in row 1.
		Assert.All(lit, b => Assert.StartsWith("Block1", b.name));
	}

	[Fact]
	public void SongsLoadMapAndTheChoiceIsKept()
	{
		Boot();
		MusicManager music = MusicManager.Instance;
		// Songs.txt ends with a newline; the blank line after it is skipped.
		Assert.True(music.isLoadComplete);
		Assert.Equal(new[] { "Twinkle Star", "Arirang" }, music.list_song);
		Player.Do("tap Next");
		Assert.Equal("Arirang", music.Song);
		Assert.Equal("g4", music.NextNote());
		Player.Do("tap Next");
		Assert.Equal("Twinkle Star", music.Song);
		Player.Do("tap Prev");
		// Next, Next, Prev saves index 1. The restart through ExitYes then starts on Arirang.
		Assert.Equal(1, PlayerPrefs.GetInt("Song", 0));
		Player.Do("key escape");
		Player.Do("tap ExitYes");
		Assert.Equal("Arirang", MusicManager.Instance.Song);
	}

	[Fact]
	public void MusicManagerKeepsItsSongOnAnUnknownNameAndEndsEachSongOnce()
	{
		Boot();
		MusicManager music = MusicManager.Instance;
		Assert.False(music.LoadSong("Unknown"));
		Assert.Equal("Twinkle Star", music.Song);
		// An index past the two songs also keeps the current song.
		music.LoadSong(5);
		Assert.Equal("Twinkle Star", music.Song);
		// After 14 notes, "end" comes once and then only "none".
		for (int i = 0; i < 14; i++) Assert.NotEqual("end", music.NextNote());
		Assert.Equal("end", music.NextNote());
		Assert.Equal("none", music.NextNote());
	}

	[Fact]
	public void SoundsPlayChordsSkipUnknownNotesAndFollowTheOptions()
	{
		Boot();
		SoundManager sound = SoundManager.Instance;
		// The chord's known notes play in order and x9 is skipped; PlaySoundOver's clips follow.
		sound.PlaySoundDic("c4+x9+e4");
		sound.PlaySoundOver();
		Assert.Equal(new[] { "Sounds/c5", "Sounds/e5", "Sounds/cs3", "Sounds/c3", "Sounds/ds3", "Sounds/f3" }, Host.played);
		Host.played.Clear();
		sound.PlaySoundWin();
		Host.Frame();
		Assert.Equal(new[] { "Sounds/c5", "Sounds/e5", "Sounds/g5", "Sounds/c6" }, Host.played);

		// The background music is the one AudioSource that has a clip.
		AudioSource bgm = Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single(a => a.clip);
		Assert.True(bgm.isPlaying);
		Player.Do("tap Option");
		Player.Do("tap Music");
		Assert.False(bgm.isPlaying);
		// Turning Sound off and Music back on still leaves the music stopped, and notes are
		// silent. Sound on restarts it and saves 1.
		Player.Do("tap Sound");
		Player.Do("tap Music");
		Assert.False(bgm.isPlaying);
		Host.played.Clear();
		sound.PlaySoundDic("c4");
		Assert.Empty(Host.played);
		Player.Do("tap Sound");
		Assert.True(bgm.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound", 0));
	}

	[Fact]
	public void LanguageIsShownAndKeptForTheNextRun()
	{
		Boot();
		Player.Do("tap Option");
		Player.Do("tap Language");
		// A click at (5, 5) hits no button and closes the options. Booting again without resetting
		// the preferences shows the saved language.
		Player.Do("click 5 5");
		Player.Boot();
		Player.Do("key escape");
		Host.Frame();
		Assert.Equal("Redémarrez?", Text("ExitText"));
		// An unknown language name falls back to English text.
		LanguageManager.Init("Klingon");
		Assert.Equal("Yes", LanguageManager.Text(LanguageManager.LANG_YES));
	}

	[Fact]
	public void OptionsShowAndChangeTheSettingsAndCloseOnAClickOutside()
	{
		MainManager main = Boot();
		Player.Do("tap Option");
		Host.Frame();
		Assert.Equal("On", Text("Sound"));
		Assert.Equal("Advanced", Text("Difficult"));
		Player.Do("tap Speed");
		Player.Do("tap Difficult");
		Assert.Equal("Medium", Text("Speed"));
		Assert.Equal("Easy", Text("Difficult"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level", 0));
		// Speed goes from slow to Medium, level 1, which gives a 1.5 s lifetime. Easy moves the
		// start tile to row 1 at once.
		Assert.Equal(1.5f, main.DISAPEAR);
		Assert.StartsWith("Block1", Tile(Block.TILE_START).name);
		Player.Do("click 5 5");
		Assert.Null(GameObject.Find("WindowOption"));
		Player.Do("tap Mode");
		Assert.Equal(MODE.ZEN, main.m_mode);
		Assert.Equal("ZEN", Text("ModeLabel"));
	}

	[Fact]
	public void EscapeAsksToRestart()
	{
		MainManager main = Boot();
		Player.Do("key escape");
		Host.Frame();
		Assert.Equal("Restart ?", Text("ExitText"));
		Player.Do("tap ExitNo");
		Assert.Null(GameObject.Find("ExitWindow"));
		Player.Do("key escape");
		Player.Do("tap ExitYes");
		// A destroyed Unity object tests false, so the restart replaced the old MainManager.
		Assert.False(main);
		Assert.Equal(STATE.LOADING, MainManager.Instance.state);
	}

	[Fact]
	public void LossShowsTheResultAndTryAgainRestarts()
	{
		MainManager main = Boot();
		Lose();
		// The result labels are filled one frame after the loss.
		Host.Frame();
		Assert.Equal("Game Over", Text("ResultText"));
		Assert.Equal("0", Text("ResultScore"));
		Assert.Equal("Try again?", Text("FailYes"));
		Player.Do("tap Again");
		Assert.False(main);
		Host.Frame();
		Assert.Equal(STATE.READY, MainManager.Instance.state);
	}

	[Fact]
	public void NewerConfigVersionOpensTheUpdateNoticeAndClosingExits()
	{
		// Config version "1" leaves the notice closed, "2" opens it, and closing it sets quit.
		Boot(version: "1");
		Assert.Null(GameObject.Find("UpdateWindow"));
		Boot(version: "2");
		Host.Frame();
		Assert.Equal("You need to update", Text("UpdateText"));
		Player.Do("tap UpdateNo");
		Assert.True(Host.quit);
	}

	[Fact]
	public void FifthGameGoesThroughTheAdScene()
	{
		Boot();
		(Object.FindObjectOfType(typeof(GameCount)) as GameCount).count = 4;
		Lose();
		Player.Do("tap FailYes");
		Assert.Equal("Ad", Host.loadedLevel);
		Host.Frame();
		Assert.True(GoogleMobileAdsPlugin.bannerShown);
		Player.Do("tap Close");
		Assert.False(GoogleMobileAdsPlugin.bannerShown);
		Assert.Equal("Main", Host.loadedLevel);
		Application.LoadLevel("Ad");
		Host.Frame();
		Player.Do("key escape");
		Assert.Equal("Main", Host.loadedLevel);
	}

	[Fact]
	public void BoardIsScaledToTheScreen()
	{
		Boot();
		// The board is scaled by 2, which puts Block33 at (630, 550).
		Assert.Equal(new Vector3(2, 2, 1), GameObject.Find("Board").transform.localScale);
		Assert.Equal(new Vector3(630, 550, 0), GameObject.Find("Block33").transform.position);
	}

	[Fact]
	public void ScorePopupRemovesItself()
	{
		Boot();
		Start();
		Tap(WaitFor(Block.TILE_ON_ACTIVE));
		Assert.NotNull(GameObject.Find("EffectScore"));
		Player.Do("wait 0.5");
		Assert.Null(GameObject.Find("EffectScore"));
	}

	[Fact]
	public void GameCountSurvivesLoadsAndCountsGames()
	{
		Boot();
		GameCount count = Object.FindObjectOfType(typeof(GameCount)) as GameCount;
		Lose();
		Player.Do("tap FailYes");
		Assert.Equal("Main", Host.loadedLevel);
		// The same GameCount object is still alive after the reload and has counted one game.
		Assert.True(count);
		Assert.Equal(1, count.count);
	}

	[Fact]
	public void CreateTileTakesOnlyAnOffCellAndMakesEndAnEndTile()
	{
		Boot();
		Block start = Tile(Block.TILE_START);
		// A non-off cell refuses a new tile. An "end" note makes an end tile whatever type is
		// asked for.
		Assert.False(start.CreateTile(1, "c4"));
		Assert.Equal(Block.TILE_START, start.value);
		Block off = Tile(Block.TILE_OFF);
		Assert.True(off.CreateTile(1, "end", Block.TILE_ON));
		Assert.Equal(Block.TILE_END, off.value);
	}

	[Fact]
	public void UnusedTileSwallowsTheTap()
	{
		MainManager main = Boot();
		Start();
		Block unused = Tile(Block.TILE_OFF);
		// An unused cell takes the tap, returning true, and leaves both its value and the game
		// state as they were.
		unused.value = Block.TILE_UNUSED;
		Assert.True(unused.Hit());
		Assert.Equal(Block.TILE_UNUSED, unused.value);
		Assert.Equal(STATE.PLAYING, main.state);
	}
}
