/*
 * Gives each MonoBehaviour subclass T a static Instance that finds a loaded object of type T and
 * caches it; when none exists, it logs an error and returns null.
 */
using UnityEngine;

//注意2: インスタンスに直アクセスせずに、必ず静的プロパティであるInstanceを使用すること
public class SingletonMonoBehaviour <T> : MonoBehaviour where T:MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if(instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    Debug.LogError(typeof(T) + "is nothing");
                }
            }
            return instance;
        }
    }
}
