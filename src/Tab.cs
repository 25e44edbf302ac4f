/*
 * Switches between tab panels: the chosen panel is activated with its open sprite, and every other
 * panel is deactivated with its normal sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tab : MonoBehaviour {

	[SerializeField]public Sprite[] normalTab = new Sprite[2];
	[SerializeField]public Sprite[] openTab = new Sprite[2];
	[SerializeField]public Image[] TabImage = new Image[2];
	[SerializeField]public GameObject[] TabObject = new GameObject[3];
	//初期化

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetTab(int id){
		
		if(GameData.IsOperation() == true){
			// Loops over TabObject, so TabImage, openTab and normalTab need at least that many
			// entries; an id out of range deactivates every panel.
			for(int i = 0; i < TabObject.Length; i ++){
				if(id == i){
					
					TabObject[i].SetActive(true);
					TabImage[i].sprite = openTab[i];
					
				}else{
					
					TabObject[i].SetActive(false);
					TabImage[i].sprite = normalTab[i];
				}
				
			}
			// The select sound plays only when operation is allowed, the same gate as the switch
			// itself.
			GameData.GetSoundCtrl().PlaySE(GameSEType.SEL);
		}
	}
}
