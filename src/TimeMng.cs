/*
 * Tracks frame time from Time.timeSinceLevelLoad. Init sets the baseline, and UpdateFrame, called
 * once per frame, records the span since the previous call. The getters clamp that span.
 */
using UnityEngine;

[System.Serializable]
public class TimeMng : MonoBehaviour
{
    float mGameLastTotalTime = 0.0f;				// 从游戏开始进行的总时间
    float mGameLastSpanTime = 0.0f;					// 从最近一帧开始到当前帧之间的时间

    #region VirtualFunc

    public virtual void Init()
    {
        mGameLastTotalTime = Time.timeSinceLevelLoad;
        mGameLastSpanTime = 0.0f;
    }

    public virtual void UpdateFrame()
    {
        // Before Init, the baseline is 0, so the first span is the whole time since the level
        // loaded.
        mGameLastSpanTime = Time.timeSinceLevelLoad - mGameLastTotalTime;
        mGameLastTotalTime = Time.timeSinceLevelLoad;
    }

    public virtual float getGameLastSpanTime()
    {
        // Caps the span at 0.05 s and stores it back, so a later getPanelMoveLastSpanTime call
        // sees the capped value.
        mGameLastSpanTime = (mGameLastSpanTime <= 0.05f) ? mGameLastSpanTime : 0.05f;    // 逻辑时间限制
        return mGameLastSpanTime;
    }

    public virtual float getPanelMoveLastSpanTime()
    {
        // Raises the span to at least 0.02 s and stores it; e.g. 0.01 becomes 0.02 for later
        // getGameLastSpanTime calls too.
        mGameLastSpanTime = (mGameLastSpanTime >= 0.02f) ? mGameLastSpanTime : 0.02f;    // UI流畅度的保障
        return mGameLastSpanTime;
    }

    public virtual float getGameTime()
    {
        return mGameLastTotalTime;
    }   

    #endregion
}
