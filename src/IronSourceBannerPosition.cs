/// <summary>
/// Where the ironSource banner is placed, numbered 1 for top and 2 for bottom.
/// </summary>
public enum IronSourceBannerPosition {
	TOP = 1,
	BOTTOM = 2
}
