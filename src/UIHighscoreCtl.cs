/*
 * Slides a high-score panel in from the platform start position given by AndroidIosCtl to 0, holds
 * it for 2 seconds, and slides it out to the negative of that position. After one more second it
 * puts the panel back at the start position, hides it, and stops. Timing adds up
 * GamePlayCtl.GAME_LAST_SPAN_TIME, so it advances only as that loop updates.
 */
using UnityEngine;
[System.Serializable]
public class UIHighscoreCtl : MonoBehaviour
{
	public GameObject HighscoreObj;
	public PanelMove PanelHighScore;
	bool IfShowHighscore;
	float HighScoreShowTimeTemp;
	int HighScoreShowStep;
	public virtual void Reset()
	{
		IfShowHighscore = false;
	}

	public virtual void PanelHighscoreShow()
	{
		float initPos = AndroidIosCtl.GetHighScoreInitPos();
		Vector3 panelPos = PanelHighScore.gameObject.transform.localPosition;
		panelPos.x = initPos;
		PanelHighScore.gameObject.transform.localPosition = panelPos;
		// Sets the slide endpoints for the entry move, and the exit move later replaces them.
		PanelHighScore.mStartPos = AndroidIosCtl.GetHighScoreInitPos();
		PanelHighScore.mEndPos = 0;
		HighscoreObj.SetActiveRecursively(true);
		PanelHighScore.MoveForward(0);
		HighScoreShowStep = 0;
		IfShowHighscore = true;
		HighScoreShowTimeTemp = 0;
	}

	public virtual void Update()
	{
		if (!IfShowHighscore)
		{
			return;
		}
		HighScoreShowTimeTemp += GamePlayCtl.GAME_LAST_SPAN_TIME;
		if (HighScoreShowStep == 0)
		{
			// The check passes only once strictly more than 2 seconds have built up.
			if (!(HighScoreShowTimeTemp <= 2))
			{
				PanelHighScore.mStartPos = 0;
				PanelHighScore.mEndPos = -(AndroidIosCtl.GetHighScoreInitPos());
				PanelHighScore.MoveForward(0);
				HighScoreShowStep = 1;
				HighScoreShowTimeTemp = 0;
			}
		}
		else
		{
			if (HighScoreShowStep == 1)
			{
				if (!(HighScoreShowTimeTemp <= 1))
				{
					// Puts the panel back at its start position so that the next
					// PanelHighscoreShow begins off-screen.
					float initPos = AndroidIosCtl.GetHighScoreInitPos();
					Vector3 panelPos = PanelHighScore.gameObject.transform.localPosition;
					panelPos.x = initPos;
					PanelHighScore.gameObject.transform.localPosition = panelPos;
					HighscoreObj.SetActiveRecursively(false);
					Reset();
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
