/*
 * Provides an on-screen log: AddLog appends a time-stamped line and scrolls to the bottom, and
 * does nothing until some TestCanvas has run Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TestCanvas : MonoBehaviour {
	public static TestCanvas Instance;
	public ScrollRect scrool;
	public Text LogText;


	void Awake () {
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		Instance.LogText.text = GetTime()+":開始\n";
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static string GetTime(){
		// Eight digits, two each for day of month, hour, minute and second.
		return DateTime.Now.ToString("ddHHmmss");
	}

	public static void AddLog(string Log){
		if (Instance != null) {
			Instance.LogText.text += GetTime()+":"+Log+"\n";
			Instance.scrool.verticalNormalizedPosition = 0f;
		}

	}

	//IDボタンを押した時の処理
	public void OnTapTEstBtn(int id){
		MenuCanvas.OnMenuEvent (new string[]{"RequestOpen" , id.ToString()});
	}
}
