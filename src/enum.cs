/// <summary>
/// Declares two enums: STATE lists the states and MODE lists the modes.
/// </summary>
public enum STATE {
	LOADING,
	MENU,
	READY,
	PLAYING,
	RESULT
};

public enum MODE{
	ARCADE,
	ZEN,
	FREE,
	RANDOM
};
