using UnityEngine;

// The device family AndroidIosCtl lays out for.
public enum PlatformType {
	Android,
	IOS
}
