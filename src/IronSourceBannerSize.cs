/*
 * Banner sizes for the ironSource plugin, numbered explicitly from 1; TABLET_BANNER is marked
 * Obsolete.
 */
using System;

public enum IronSourceBannerSize {
	BANNER = 1,
	LARGE_BANNER = 2,
	RECTANGLE_BANNER = 3,
	[Obsolete]
	TABLET_BANNER = 4,
	SMART_BANNER = 5
}
