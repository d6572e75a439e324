// Stand-in for the IronSource ad SDK's IronSourcePlacement: the placement a rewarded video was
// shown for.
public class IronSourcePlacement
{
	string placementName;

	public IronSourcePlacement(string placementName)
	{
		this.placementName = placementName;
	}

	public string getPlacementName()
	{
		return placementName;
	}
}
