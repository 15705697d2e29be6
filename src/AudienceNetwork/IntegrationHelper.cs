/*
 * Enums for ad placement and size, plus delegate types for interstitial and ad-view callbacks; the
 * internal variants also pass an integer unique id with each event.
 */
using UnityEngine;

namespace AudienceNetwork
{
public enum AdPosition
{
	CUSTOM,
	TOP,
	BOTTOM
}

public enum AdSize
{
    BANNER_HEIGHT_50,
    BANNER_HEIGHT_90,
    RECTANGLE_HEIGHT_250
}

public delegate void FBInterstitialAdBridgeErrorCallback (string error);

public delegate void FBInterstitialAdBridgeCallback ();

public delegate void FBAdViewBridgeErrorCallback (string error);

public delegate void FBAdViewBridgeCallback ();

internal delegate void FBAdViewBridgeErrorExternalCallback (int uniqueId, string error);

internal delegate void FBAdViewBridgeExternalCallback (int uniqueId);
}
