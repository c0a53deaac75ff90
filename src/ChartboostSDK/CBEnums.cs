using System;

namespace ChartboostSDK
{
	// Error codes and their string representations for CBClickError.Delegate.didFailToLoadUrl().
	public enum CBClickError
	{
		UriInvalid = 0,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}

	// Types are used in Chartboost.setLevel(CBLevelType cb)
	public enum CBLevelType
	{
		/// <summary>
		/// Starts at 1: CURRENT_AREA is 2 and OTHER_NONSEQUENTIAL is 5.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	}

	public enum CBStatusBarBehavior
	{
		Ignore = 0,
		RespectButtons,
		Respect
	}
}
