/*
 * Binds the SE and BGM sliders to the stored volumes: Start finds the sliders and loads the saved
 * values into them, and every frame Update writes the slider values back, so dragging a slider
 * takes effect at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionMenu : MonoBehaviour {

	Slider seSlider;
	Slider bgmSlider;

	// Use this for initialization
	void Start () {

		SetOptionMenu();

	}
	
	// Update is called once per frame
	void Update () 
	{
		SetVolume();

	}


	public void SetOptionMenu()
	{
		seSlider = transform.FindChild ("Panel/option/SE").GetComponent<Slider> ();
		bgmSlider = transform.FindChild ("Panel/option/BGM").GetComponent<Slider> ();
		seSlider.value = GameData.GetSEVolume();
		bgmSlider.value = GameData.GetBGMVolume();
		if (GameData.IsOperation()){
			GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
		}
	}

	private void SetVolume()
	{
		GameData.SetBGMVolume(bgmSlider.value);
		GameData.SetSEVolume(seSlider.value);
	}
}
