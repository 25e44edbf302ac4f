/*
 * Builds a share message from save data (count of released achievements, total upgrade levels and
 * the player title) and opens it as a URL-escaped share link. OpenWebsite opens any URL it is
 * given.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;

public class SocialButton : MonoBehaviour {
	
	//初期化
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}

	public void PostTwitter()
	{
		Application.OpenURL ("http://twitter.com/intent/tweet?text="+WWW.EscapeURL (GetTomatoSocialText()));
	}
	
	public void PostLine()
	{
		// The UTF-8 encoding is passed explicitly here.
		Application.OpenURL ("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL (GetTomatoSocialText() ,Encoding.UTF8));
	}
	
	public void PostSocial(){}

	private string GetTomatoSocialText()
	{
		int achievementCount = 0;
		
		for(int i = 0; i < SaveLoadData.GetAchievementCntMax (); i ++){
			// Counts only the achievements whose release condition holds.
			if(GameData.IsAchievementReleaseCondition(i)){
				achievementCount ++;
			}
		}

		int upgradeCount = 0;
		
		for (int i = 0; i < SaveLoadData.GetUpgradeCntMax (); i ++) {
			// Adds up levels instead of counting upgrades, so levels 2, 0 and 3 give 5.
			upgradeCount += GameData.GetSaveLoadData ().GetUpgradeData (i).m_Level;
		}
		return "■トマドミ、トマトをたくさん栽培しよう！　アチーブメント"
																	+achievementCount+ "取得！、所有している設備"
																	+upgradeCount+ "取得! "
																	+GameData.CurrentPlayerTitleName()
																	+" ＃トマドミ　http://app.example/share";
	}


	public void OpenWebsite(string URL){
		// The URL is opened exactly as given, with no escaping.
		Application.OpenURL (URL);
	}








}
