/*
 * Holds one object passed between components across scene loads. The first instance to wake
 * becomes shared and persists, and LoadLevelWithObject only stores its argument on it, so that
 * instance must already exist.
 */
using UnityEngine;

public class TriggerInfo : MonoBehaviour {

    private static TriggerInfo sharedInstance = null;
	private object mParam;
	public object Param
	{
	 get { return mParam; }
	}
	
    public static TriggerInfo getInstance(){
        return sharedInstance;
    }
    
    public static void LoadLevelWithObject(string levelName, object theParam)
    {
        getInstance().mParam = theParam;
    }

    public void Awake()
    {
        if (sharedInstance == null) 
        {
            sharedInstance = this;
            DontDestroyOnLoad(this);
        }
    }
}
