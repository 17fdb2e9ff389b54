/*
 * Banner size codes run from 1 to 5, and any use of TABLET_BANNER (4) raises an Obsolete warning.
 */
using System;

public enum IronSourceBannerSize
{
    BANNER = 1,
    LARGE_BANNER = 2,
    RECTANGLE_BANNER = 3,
    [Obsolete]
    TABLET_BANNER = 4,
    SMART_BANNER = 5,
}
