using System;
using System.Collections.Generic;
using UnityEngine;

/* Enum for interface orientations. */
public enum NPUIInterfaceOrientation
{
	/// <summary>
	/// Numbering starts at 1, so a zero or default value matches no named orientation.
	/// </summary>
	Portrait = 1,
	PortraitUpsideDown = 2,
	LandscapeRight = 3,
	LandscapeLeft = 4
}

/* Enum for notification positions. */
public enum NPNotificationPosition
{
	NPNotificationPosition_TOP = 0,
	NPNotificationPosition_BOTTOM,
	NPNotificationPosition_TOP_LEFT,
	NPNotificationPosition_BOTTOM_LEFT,
	NPNotificationPosition_TOP_RIGHT,
	NPNotificationPosition_BOTTOM_RIGHT,
	NPNotificationPosition_LEFT,
	NPNotificationPosition_RIGHT
}

/* Enum for synchronized event fire reasons. */
public enum NPSynchronizedEventFireReason
{
	/// <summary>
	/// Starts at 1, so Timeout is 2 and AlreadyFired is 3, and zero matches no member.
	/// </summary>
	AllReached = 1,
	Timeout,
	AlreadyFired
};

/* Enum for ranking style. */
public enum NPRankingDisplayStyle
{
	List = 0,
	Solo
}

/* Enum for ranking alignment. */
public enum NPRankingDisplayAlignment
{
	Horizontal = 0,
	Vertical
}

/* Enum for ranking animation style. */
public enum NPRankingDisplayAnimationStyle
{
	Optimised = 0,
	Full,
	None
}
