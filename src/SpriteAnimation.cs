/*
 * Plays flipbook animations on two Images. The main image steps through mainSprite of the set
 * picked by ImageType, one frame each animationSpeed seconds. The parts image steps in time with
 * it, but only during the last loop of every maxLoopCount loops. Show and Hide switch each image's
 * visibility through its color alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimation : MonoBehaviour {

	[System.Serializable]
	public struct SpriteObjects{
		public Sprite[] mainSprite;
		public Sprite[] partsSprite;
		public float animationSpeed;
	}

	public int ImageType;
	private int num;
	private int num2;
	[SerializeField]public Image[] targetImage = new Image[2];
	[SerializeField]public SpriteObjects[] sprites = new SpriteObjects[2];
	public float maxLoopCount = 3f;
	private float time;
	public bool isAnimation;

	// Use this for initialization
	void Start () {
		time = 0f;
		num = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (isAnimation) {
			time += Time.deltaTime;
			
			// The timer resets to 0, not by subtracting the speed, so any time past the threshold
			// is dropped.
			if (time > sprites[ImageType].animationSpeed) {
				time = 0f;
				
				// num is advanced before use, so frame 0 shows again right after a wrap.
				num++;
				
				if (num == sprites[ImageType].mainSprite.Length) {
					
					num = 0;
					num2++;
					
					// With maxLoopCount at 3, num2 cycles 0, 1, 2, 0, and the parts image animates
					// only while num2 is 2.
					if (num2 == maxLoopCount) {
						num2 = 0;
					}
				}
				targetImage [0].sprite = sprites[ImageType].mainSprite [num];
				
				
				
				if (num2 == maxLoopCount - 1) {
					
					//リボンなどをアニメーションさせる場合
					targetImage [1].sprite = sprites[ImageType].partsSprite [num];
				}
			}
		}
	}
	//スプライトを初期化
	public void SetImages(){
		
		
		time = 0f;
		num = 0;
		targetImage [0].sprite = sprites[ImageType].mainSprite [0];
		// Parts image starts at index 3, so partsSprite needs at least four entries; num2 is not
		// reset here or in SetIsAnimation, so the loop phase carries over.
		targetImage [1].sprite = sprites[ImageType].partsSprite [3];
	}
	
	//アニメーションをさせるかさせないか
	public void SetIsAnimation(bool getIsAnimation){
		isAnimation = getIsAnimation;
		time = 0f;
		num = 0;
		
	}
	public void HideAnimation(int num){
		switch (num) {
		case 0:
			// Alpha 0 hides the image without disabling it; indices other than 0 and 1 are
			// ignored.
			targetImage [0].color = new Color (0, 0, 0, 0);
			break;
		case 1:
			targetImage [1].color = new Color (0, 0, 0, 0);
			break;
			
		default:
			
			break;
		}
	}
	
	public void ShowAnimation(int num){
		
		switch (num) {
			
		case 0:
			targetImage [0].color = new Color (255, 255, 255, 255);
			break;
		case 1:
			targetImage [1].color = new Color (255,255,255, 255);
			break;
		default:
			
			break;
		}
	}
}
