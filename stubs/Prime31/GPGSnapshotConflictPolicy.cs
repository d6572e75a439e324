// Stand-in for Prime31's GPGSnapshotConflictPolicy: the policy the game names (there is one device
// here, so no conflict arises).
namespace Prime31
{
	public enum GPGSnapshotConflictPolicy
	{
		MostRecentlyModified
	}
}
