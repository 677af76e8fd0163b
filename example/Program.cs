// The start: it does the Unity player's part. It builds what the scene files "Start", "Main" and "Ad"
// would hold, loads "Start", then runs the commands read from standard input, a frame after each, and
// prints the screen.
using System;
using System.Globalization;
using System.Text;
using Parse;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Player
{
	/// <summary>
	/// Index of the next free button slot; CameraAndRoot sets it back to zero for each scene build,
	/// and Button takes and advances it.
	/// </summary>
	static int slot;

	public static void Main(string[] args)
	{
		// Stopping at i + 1 < Length ignores a trailing "--config" that has no value. Each pair is
		// split at its first '=' only, so "a=b=c" stores key "a" with value "b=c". A repeated key
		// keeps the last value.
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--config") {
				string[] pair = args[++i].Split('=', 2);
				ParseConfig.values[pair[0]] = pair[1];
			}
		}
		// The scenes are built and Main is loaded before the first screen is printed.
		Boot();
		Console.Write(Show());
		string line;
		// The loop ends at end of input or once the game sets Host.quit. The screen is printed
		// again after every line, rejected ones included.
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			try {
				Do(line);
			} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
				Console.WriteLine("commands: tap NAME, click X Y, key escape, wait SECONDS");
			}
			Console.Write(Show());
		}
	}

	/// <summary>Registers the scenes and loads "Start", whose SceneStart opens "Main".</summary>
	public static void Boot()
	{
		Host.scenes["Start"] = BuildStart;
		Host.scenes["Main"] = BuildMain;
		Host.scenes["Ad"] = BuildAd;
		// The "Start" summary says SceneStart opens "Main"; the two frames that follow are what
		// the tests rely on to find "Main" loaded and READY once Boot returns.
		Host.LoadLevel("Start");
		Host.Frame();
		Host.Frame();
	}

	/// <summary>tap NAME, click X Y, key escape or wait SECONDS.</summary>
	public static void Do(string command)
	{
		// The line is split on single spaces, so a doubled space yields an empty word, e.g. "tap
		// X" looks up "".
		string[] words = command.Trim().Split(' ');
		if (words[0] == "tap") {
			// GameObject.Find only sees active objects, so buttons inside a hidden window cannot
			// be tapped. A miss returns before any frame runs.
			GameObject target = GameObject.Find(words[1]);
			if (target == null) {
				Console.WriteLine("no active object " + words[1]);
				return;
			}
			// A tap is a click at the object's world position; it hits whatever collider lies
			// there, which is why Button keeps colliders apart.
			Host.click = target.transform.position;
		} else if (words[0] == "click") {
			// Invariant culture makes "5.5" parse the same under any locale.
			Host.click = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
		} else if (words[0] == "key" && words[1] == "escape") {
			Host.key = KeyCode.Escape;
		} else if (words[0] == "wait") {
			// The count is round(seconds / Host.step). This loop runs one frame fewer, and the
			// shared Frame below runs the last, so "wait" advances exactly that many frames. A
			// count of 0 or 1 still runs one frame.
			int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Host.step);
			for (int i = 1; i < frames; i++) Host.Frame();
		} else {
			// Unknown words, and "key" with anything other than "escape", end up in Main's usage
			// line without running a frame.
			throw new FormatException();
		}
		// Each accepted command ends with one frame, during which the click or key set above is
		// seen.
		Host.Frame();
	}

	/// <summary>
	/// The clock and scene, MainManager's state, mode and score, the board a row a line (S start,
	/// E end, . white, # black, X red, o grey), the active labels, the banner and the clips played.
	/// </summary>
	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		s.Append(string.Format(CultureInfo.InvariantCulture, "time {0:0.00}  scene {1}", Time.time, Host.loadedLevel));
		// No MainManager exists in the Start or Ad scene. The bool test then skips the state line
		// and the board.
		MainManager main = Object.FindObjectOfType(typeof(MainManager)) as MainManager;
		if (main) {
			s.Append("  state " + main.state + "  mode " + main.m_mode + "  score " + main.score);
			for (int row = 0; row < 4; row++) {
				s.Append("\n  ");
				// These names match BuildMain's "Block" + i / 4 + i % 4. For example, row 3,
				// column 1 is "Block31", built when i is 13.
				for (int col = 0; col < 4; col++) s.Append(Cell(GameObject.Find("Block" + row + col)));
			}
		}
		s.AppendLine();
		foreach (UILabel label in Object.FindObjectsOfType(typeof(UILabel)))
			if (label.text != string.Empty && !label.GetComponent<Block>()) s.AppendLine("  " + label.name + ": " + label.text);
		s.AppendLine("  banner " + (GoogleMobileAdsPlugin.bannerShown ? "shown" : "hidden"));
		s.AppendLine("  played " + string.Join(" ", Host.played));
		// Clearing after each print means every screen lists only the clips played since the
		// previous one.
		Host.played.Clear();
		return s.ToString();
	}

	/// <summary>
	/// Any label text wins, shown by its first character. Otherwise the sprite colour must equal
	/// white, black or red exactly; any other tint prints 'o'. The object needs both a UILabel and
	/// a UISprite, as every BuildMain cell has.
	/// </summary>
	public static char Cell(GameObject block)
	{
		string text = block.GetComponent<UILabel>().text;
		if (text != string.Empty) return text[0];
		Color c = block.GetComponent<UISprite>().color;
		if (c.Equals(Color.white)) return '.';
		if (c.Equals(Color.black)) return '#';
		if (c.Equals(Color.red)) return 'X';
		return 'o';
	}

	static GameObject Node(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		// Without a parent the object stays at the scene root, so its local position is also its
		// world position.
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static UILabel Label(string name, GameObject parent)
	{
		// Every label sits at (180, 320), the middle of the 360x640 reference screen.
		return Node(name, parent, 180, 320).AddComponent<UILabel>();
	}

	/// <summary>
	/// A button in the next free slot of the 360x640 reference screen: four along the top, then rows
	/// of four below the board, so that no two colliders overlap.
	/// </summary>
	static GameObject Button(string name, GameObject parent, EventDelegate.Callback onClick)
	{
		int i = slot++;
		// Slots 0 to 3 give x = 45, 135, 225, 315 at y = 615. From slot 4 on, y = 250 - 50 * (i /
		// 4): slot 4 is (45, 200) and slot 17 is (135, 50). The 80x40 colliders on this 90x50 grid
		// leave 10-unit gaps.
		GameObject go = Node(name, parent, 45 + i % 4 * 90, i < 4 ? 615 : 250 - i / 4 * 50);
		go.AddComponent<BoxCollider>().size = new Vector3(80, 40, 0);
		EventDelegate.Add(go.AddComponent<UIButton>().onClick, onClick);
		return go;
	}

	/// <summary>The UI camera, and the root of the buttons that AdjustScreenSize scales to the screen.</summary>
	static GameObject CameraAndRoot(out Camera camera)
	{
		// Buttons in hidden windows draw from the same counter, so no two buttons in a scene share
		// a slot.
		slot = 0;
		GameObject go = new GameObject("Camera");
		camera = go.AddComponent<Camera>();
		go.AddComponent<UICamera>();
		GameObject root = Node("UIRoot", null, 0, 0);
		root.AddComponent<AdjustScreenSize>();
		return root;
	}

	static void BuildStart()
	{
		new GameObject("SceneStart").AddComponent<SceneStart>();
		new GameObject("GameCount").AddComponent<GameCount>();
	}

	static void BuildMain()
	{
		Camera camera;
		GameObject root = CameraAndRoot(out camera);
		GameObject board = Node("Board", null, 45, 545);
		board.AddComponent<AdjustScreenSize>();
		for (int i = 0; i < 16; i++) {
			GameObject cell = Node("Block" + i / 4 + i % 4, board, 0, 0);
			cell.AddComponent<UISprite>();
			cell.AddComponent<UILabel>();
			// A square collider of side MainManager.CELL makes the cell itself tappable.
			cell.AddComponent<BoxCollider>().size = new Vector3(MainManager.CELL, MainManager.CELL, 0);
			cell.AddComponent<Block>();
			// The BlockDefault twin has the same row and column suffix as its cell.
			Node("BlockDefault" + i / 4 + i % 4, board, 0, 0).AddComponent<BlockDefault>();
		}

		MainManager main = new GameObject("MainManager").AddComponent<MainManager>();
		main.uiCamera = camera;
		main.board = board;
		main.l_song = Label("SongLabel", root);
		main.l_mode = Label("ModeLabel", root);
		Button("Option", root, main.OnOption);
		Button("Mode", root, main.OnMode);
		// MusicManager.Instance must already be set when Main is built; binding a method of a null
		// instance into a delegate throws.
		Button("Prev", root, MusicManager.Instance.LoadPrevSong);
		Button("Next", root, MusicManager.Instance.LoadNextSong);
		Button("Exit", root, main.Exit);

		main.UI_Exit = Node("ExitWindow", root, 0, 0);
		ExitWindow exit = main.UI_Exit.AddComponent<ExitWindow>();
		exit.uiCamera = camera;
		exit.l_restart = Label("ExitText", main.UI_Exit);
		// The label added to each window button is the text the window writes into; the tests read
		// "FailYes" this way.
		exit.l_yes = Button("ExitYes", main.UI_Exit, main.Restart).AddComponent<UILabel>();
		exit.l_no = Button("ExitNo", main.UI_Exit, exit.CloseWindow).AddComponent<UILabel>();

		main.UI_Fail = Node("FailWindow", root, 0, 0);
		FailWindow fail = main.UI_Fail.AddComponent<FailWindow>();
		fail.l_gameover = Label("FailText", main.UI_Fail);
		fail.l_yes = Button("FailYes", main.UI_Fail, main.Restart).AddComponent<UILabel>();
		// FailNo only hides the fail window, through a closure over main.
		fail.l_no = Button("FailNo", main.UI_Fail, delegate { main.UI_Fail.SetActive(false); }).AddComponent<UILabel>();

		main.UI_Success = Node("SuccessWindow", root, 0, 0);
		SuccessWindow success = main.UI_Success.AddComponent<SuccessWindow>();
		success.l_gameover = Label("ResultText", main.UI_Success);
		success.l_no = Label("ResultScore", main.UI_Success);
		Button("Again", main.UI_Success, main.Restart);

		main.UI_Update = Node("UpdateWindow", root, 0, 0);
		UpdateWindow update = main.UI_Update.AddComponent<UpdateWindow>();
		update.uiCamera = camera;
		update.l_updatenotice = Label("UpdateText", main.UI_Update);
		update.l_yes = Button("UpdateYes", main.UI_Update, update.CloseWindow).AddComponent<UILabel>();
		update.l_no = Button("UpdateNo", main.UI_Update, update.CloseWindow).AddComponent<UILabel>();

		main.UI_Option = Node("WindowOption", root, 0, 0);
		WindowOption option = main.UI_Option.AddComponent<WindowOption>();
		option.uiCamera = camera;
		option.l_language = Label("LanguageText", main.UI_Option);
		option.sound = Button("Sound", main.UI_Option, main.OnSound).AddComponent<UILabel>();
		option.music = Button("Music", main.UI_Option, main.OnMusic).AddComponent<UILabel>();
		option.speed = Button("Speed", main.UI_Option, main.OnSpeed).AddComponent<UILabel>();
		option.difficult = Button("Difficult", main.UI_Option, main.OnDifficult).AddComponent<UILabel>();
		option.language = Button("Language", main.UI_Option, main.OnLanguage).AddComponent<UILabel>();
		Button("Close", main.UI_Option, option.CloseWindow);

		foreach (GameObject window in new GameObject[] { main.UI_Exit, main.UI_Fail, main.UI_Success, main.UI_Update, main.UI_Option })
			window.SetActive(false);
	}

	static void BuildAd()
	{
		Camera camera;
		GameObject root = CameraAndRoot(out camera);
		// The Ad scene holds only the camera, the root and one Close button in slot 0, at (45,
		// 615), bound to a new AdManager.
		Button("Close", root, new GameObject("AdManager").AddComponent<AdManager>().Close);
	}
}
