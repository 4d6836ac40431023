/*
 * Animates a crystal-count label with a pulse: each count update grows the label's scale factor
 * toward a peak, shrinks it back to the minimum, then waits 0.3 seconds before going idle. It also
 * runs a separate end-score panel on a timer. Once InitShowEndScoreCalc activates the panel, it
 * waits 1.5 seconds, starts the panel move and reverses both color tweens, then after 0.4 more
 * seconds settles the coin score. StartGameInit must run before UpdateFrame, which advances both
 * animations by GamePlayCtl.GAME_LAST_SPAN_TIME.
 */
using UnityEngine;


[System.Serializable()]
public class CrystalAddShow : MonoBehaviour {
	public GameObject mCrystalObj;
	float baseScale;
	float ScaleMinTemp;			//缩放允许最小值
	bool scaleBigger;
	bool show;
	float scaleMaxTemp;		//目标最大缩放值
	float scaleTemp;		//临时缩放值
	float scaleSpeed;			
	bool checkDelay;
	float checkDelayTimeTemp;
	public CalcNumWidth mCalcNumWidth;
	public GameObject mEndScoreShow;
	bool mIfShowEndScore;
	float mShowEndScoreTimeTemp;
	float mShowEndScoreStep;


	public virtual void StartGameInit() {

		mCrystalObj.GetComponent<UILabel>().text = "" + 0;
		
		mCrystalObj.transform.localScale = new Vector3(AndroidIosCtl.GetCrystalSize(), AndroidIosCtl.GetCrystalSize(), 1);
		
		
		// The pulse multiplies this platform-sized scale, so scaleTemp is a factor around 1 rather
		// than an absolute scale.
		baseScale = mCrystalObj.transform.localScale.x;
		ScaleMinTemp = 1;
		checkDelay = false;
		
		mEndScoreShow.SetActiveRecursively(false);
		
		show = false;
		ResetShowEndScore();
	}
	
	public virtual void UpdateFrame() {
		UpdateShowEndScore();
		if(!show)return;
		// Once a pulse bottoms out, the label stays at rest for 0.3 s before idling. An update
		// during this window clears checkDelay, so the label pulses again with a raised peak.
		if(checkDelay){
			checkDelayTimeTemp += GamePlayCtl.GAME_LAST_SPAN_TIME;
			if(checkDelayTimeTemp>0.3f){
				show = false;
				checkDelay = false;
			}
			return;
		}
		if(scaleBigger){
			scaleTemp += scaleSpeed * GamePlayCtl.GAME_LAST_SPAN_TIME;
			if(scaleTemp >= scaleMaxTemp){
				scaleTemp = scaleMaxTemp;
				scaleBigger = false;
			}
		}else{
			scaleTemp -= scaleSpeed * GamePlayCtl.GAME_LAST_SPAN_TIME;
			if(scaleTemp <=  ScaleMinTemp){
				scaleTemp = ScaleMinTemp;
				scaleBigger = true;
				checkDelay = true;
				checkDelayTimeTemp = 0;
			}
		}
		Vector3 crystalScale = mCrystalObj.transform.localScale;
		crystalScale.x = baseScale * scaleTemp;
		crystalScale.y = baseScale * scaleTemp;
		mCrystalObj.transform.localScale = crystalScale;
	}
	
	void UpdateShowEndScore(){
		if(!mIfShowEndScore)
			return;
		mShowEndScoreTimeTemp += GamePlayCtl.GAME_LAST_SPAN_TIME;
		// Step 0 waits for the panel to be seen; step 1 waits for the reversed tweens, then
		// settles and resets to idle.
		if(mShowEndScoreStep == 0) {
			if(mShowEndScoreTimeTemp>1.5f){
				mShowEndScoreStep = 1;
				mShowEndScoreTimeTemp = 0;
				mEndScoreShow.GetComponent<PanelMove>().MoveForward(0);
				mEndScoreShow.transform.FindChild("num").GetComponent<TweenColor>().Play(false);
				mEndScoreShow.transform.FindChild("UISprite").GetComponent<TweenColor>().Play(false);
			}
		} else if(mShowEndScoreStep == 1) {
			if(mShowEndScoreTimeTemp>0.4f){
				GameMgr.instance.SettleCoinScore();
				ResetShowEndScore();
			}
		}
	}

	public virtual void InitShowEndScoreCalc(object num){
		ResetShowEndScore();

		// The start position is the negative sum of the score's and the number's text widths, and
		// the end position is 50 units past it.
		mEndScoreShow.GetComponent<PanelMove>().mStartPos = -mCalcNumWidth.GetNumWidth
			((int)GameMgr.instance.GetScore(),(int)mCrystalObj.transform.localScale.x)
				- mCalcNumWidth.GetNumWidth((int)num,(int)mEndScoreShow.transform.FindChild("num").localScale.x);
		mEndScoreShow.GetComponent<PanelMove>().mEndPos = mEndScoreShow.GetComponent<PanelMove>().mStartPos +50;
		mEndScoreShow.GetComponent<PanelMove>().ResetStartPos();
		mEndScoreShow.SetActiveRecursively(true);
		mEndScoreShow.transform.FindChild("num").GetComponent<UILabel>().text = "" + num;
		mEndScoreShow.transform.FindChild("num").GetComponent<TweenColor>().Play(true);
		mEndScoreShow.transform.FindChild("UISprite").GetComponent<TweenColor>().Play(true);
		mIfShowEndScore = true;
	}
	
	public virtual void ResetShowEndScore(){
		mIfShowEndScore = false;
		mShowEndScoreTimeTemp = 0;
		mShowEndScoreStep = 0;
	}
	
	
	//更新水晶数值
	public virtual void UpdateCrystalNum(int num){
		mCrystalObj.GetComponent<UILabel>().text = "" +num;
		scaleBigger = true;
		// A count that arrives mid-pulse raises the peak by 0.04, capped at 1.3, instead of
		// restarting the pulse. Example: three quick updates give peaks of 1, 1.04 and 1.08.
		if(show || checkDelay){
			scaleMaxTemp += 0.04f;
			if(scaleMaxTemp > 1.3f)
				scaleMaxTemp = 1.3f;
		}else{
			show = true;
			scaleTemp = ScaleMinTemp;
			scaleMaxTemp = 1;
		}
		// The speed is chosen so that a full rise from the minimum lasts 0.15 s. Example: with a
		// peak of 1.08, (1.08-1)/0.15 ≈ 0.53 per second.
		scaleSpeed = (scaleMaxTemp-ScaleMinTemp)/0.15f;
		checkDelay = false;
	}
	
	
	
	public virtual string GetCrystalNum() {
		return mCrystalObj.GetComponent<UILabel>().text;
	}
}
