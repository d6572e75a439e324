// Stand-in for Prime31's GPGSnapshot (a Google Play Games saved game): the data it holds.
namespace Prime31
{
	public class GPGSnapshot
	{
		public byte[] snapshotData;
	}
}
