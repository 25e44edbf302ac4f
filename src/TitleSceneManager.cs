/*
 * Spins a loading circle on the title screen, then loads the game scene in the background.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class TitleSceneManager : MonoBehaviour {
	private GameObject m_Circle;

	private Text m_NumOText;

	void Awake () {
		Application.targetFrameRate = 30;
		// Find gives null when absent, so the manager and its FadeManager are created only once.
		if(GameObject.Find("SingletonManager") == false)
		{
			//シングルトンプレハブ召喚
			GameObject go = new GameObject("SingletonManager");
			go.AddComponent<FadeManager>(); 
		}

		m_Circle = GameObject.Find( "LoadCircle" );

		m_NumOText = GameObject.Find( "NumText" ).GetComponent<Text>();
		m_NumOText.text = "100%";

		m_NumOText.enabled = false;
	}
	
	void Start () {
		// Awake hides the text, so this runs only if something enables it first.
		if(m_NumOText.enabled) m_NumOText.text = "0%";
		StartCoroutine(AnimeIE());
	}

	void OnApplicationQuit()
	{
	
	}
	
	void OnDestroy()
	{
		StopCoroutine(AnimeIE());
	}

	void Update () {
	}

	AsyncOperation m_async;
	// ゲームシーンをロードする
	IEnumerator AnimeIE() {
		yield return new WaitForSeconds(2.0f);
		float rot = -4.0f;
		Vector3 rot_vec =m_Circle.transform.localEulerAngles;
		float time = 0.0f;
		// Spins the circle for about one second of smoothed frame time after a 2-second wait.
		while(time < 1.0f)
		{
			m_Circle.transform.Rotate(new Vector3(0.0f,0.0f,rot));
			
			rot_vec =m_Circle.transform.localEulerAngles;

			time += Time.smoothDeltaTime;
			yield return new WaitForSeconds(0.0f);
		}

		m_async = Application.LoadLevelAsync(GameData.GAME_SCENE_FNAME);

		// Keeps spinning until the loaded scene replaces this one.
		while(true)
		{
			m_Circle.transform.Rotate(new Vector3(0.0f,0.0f,rot));
			yield return null;
		}
	}
}
