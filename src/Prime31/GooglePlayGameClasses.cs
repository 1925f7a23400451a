/*
 * Google Play Games enums with explicit numeric values, so integer codes cast straight onto named
 * members, and unlisted integers stay valid but unnamed.
 */
using UnityEngine;
using Prime31;


namespace Prime31
{
	public enum GPGRoomUpdateStatus
	{
		STATUS_OK                        = 0,
		STATUS_CLIENT_RECONNECT_REQUIRED = 2,
		STATUS_REAL_TIME_CONNECTION_FAILED = 7000,
		STATUS_MULTIPLAYER_DISABLED = 6003,
		STATUS_INTERNAL_ERROR            = 1,

		STATUS_IOS_DOESNT_HAVE_THIS         = 666
	}


	public enum GPGQuestMilestoneState
	{
		NotCompleted         = 0,
		CompletedNotClaimed  = 1,
		Claimed              = 2
	}


	public enum GPGQuestState
	{
		Upcoming  = 0,
		Open      = 1,
		Accepted  = 2,
		Completed = 3,
		Expired   = 4,
		Failed    = 5
	}


	public enum GPGSnapshotConflictPolicy
	{
		/// <summary>
		/// No member is zero, so default(GPGSnapshotConflictPolicy) names neither policy.
		/// </summary>
		LastKnownGood        = 2,
		MostRecentlyModified = 3
	}


	public enum GPGLeaderboardTimeScope
	{
		/// <summary>
		/// This is the only negative member, and no member is zero, so the default value is
		/// unnamed.
		/// </summary>
		Unknown  = -1,
		Today    = 1,
		ThisWeek = 2,
		AllTime  = 3
	}
}
