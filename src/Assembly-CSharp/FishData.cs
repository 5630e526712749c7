/// <summary>
/// Value record holding a fish's type, gold flag and price.
/// </summary>
public struct FishData
{
	public int type;
	public bool gold;
	public int price;
}
