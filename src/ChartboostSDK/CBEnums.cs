/*
 * Click-error, status-bar and level-type enumerations; CBLevelType starts at 1, so later members
 * run 2 to 5.
 */
namespace ChartboostSDK {

public enum CBClickError {
	UriInvalid = 0,
	UriUnrecognized = 1,
	AgeGateFailure = 2,
	Internal = 3,
}

public enum CBStatusBarBehavior {
	Ignore = 0,
	RespectButtons = 1,
	Respect = 2,
}

public enum CBLevelType {
	HIGHEST_LEVEL_REACHED = 1,
	CURRENT_AREA,
	CHARACTER_LEVEL,
	OTHER_SEQUENTIAL,
	OTHER_NONSEQUENTIAL,
}
}
