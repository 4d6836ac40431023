using UnityEngine;

// The panel shown over the cover or the over board; GameInputHandler's back key reads it.
public enum UIView {
	CoverViewCover,
	CoverViewStore,
	CoverViewRank,
	CoverViewReqCoin,
	CoverViewFb,
	CoverViewFbLoading,
	OverViewIfo,
	OverViewStore,
	OverViewRank,
	OverViewReqCoin,
	OverViewFb,
	OverViewFbLoading
}
