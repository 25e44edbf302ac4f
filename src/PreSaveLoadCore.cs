/*
 * Wraps Unity's PlayerPrefs in typed Set and Get helpers that the save record classes inherit. A
 * bool is stored as the int 1 or 0. A DateTime is stored as text formatted with
 * GameData.GetTimeFormat and read back with DateTime.Parse. A ulong is stored as its decimal
 * string. Each Get takes a default that is returned when the key was never written.
 */
using UnityEngine;


//実際にSaveやLoadの処理を持つクラスを規定する//
//主な役割は、データ保存クラスを扱う//
//新しく機能を更新するとき//
///SaveLoadData.cs
///SaveLoadCore.cs

//データに追加をしてSaveLoadCooreを操作する//
public class PreSaveLoadCore
{

    //標準データクラスになる//
    //仕様の変更に伴い、ダウンキャスト設計に変更する//
    private bool debug_save_cut = false;

    //処理//
    public PreSaveLoadCore()
    {

    }

    public void SetString(string key, string value)
    {
        if (debug_save_cut == false)
        {
            PlayerPrefs.SetString(key, value);
        }
    }

    public string GetString(string key, string def)
    {
        return PlayerPrefs.GetString(key, def);
    }

    public void SetDateTime(string key, System.DateTime value)
    {
        string str_value = value.ToString(GameData.GetTimeFormat());

        if (debug_save_cut == false)
        {
            PlayerPrefs.SetString(key, str_value);
        }
    }

    public System.DateTime GetDateTime(string key)
    {
        string str_set = string.Empty;
        // A missing key falls back to the current time, formatted and then parsed back, so callers
        // get a DateTime rather than an error for absent data.
        str_set = PlayerPrefs.GetString(key, GameData.GetNowDayTime().ToString(GameData.GetTimeFormat()));

        return System.DateTime.Parse(str_set);
    }
    //上記はデフォルト値の判定がいるので分けて用意しておく//
    public System.DateTime GetDateTime(string key, System.DateTime def)
    {
        string str_set = string.Empty;
        str_set = PlayerPrefs.GetString(key, def.ToString(GameData.GetTimeFormat()));

        return System.DateTime.Parse(str_set);
    }



    public void SetBool(string key, bool value)
    {
        if (debug_save_cut == false)
        {
            int in_vl = 0;

            if (value == true)
            {
                in_vl = 1;
            }

            PlayerPrefs.SetInt(key, in_vl);
        }
    }

    public bool GetBool(string key, bool def)
    {
        int int_def = 0;
        if (def == true)
        {
            int_def = 1;
        }

        int get_int = PlayerPrefs.GetInt(key, int_def);

        // Only a stored 1 reads as true. Any other stored int, such as 2 or -1, reads as false.
        if (get_int == 1)
        {
            return true;
        }

        return false;
    }

    public void SetInt(string key, int value)
    {
        if (debug_save_cut == false)
        {
            PlayerPrefs.SetInt(key, value);
        }
    }

    public int GetInt(string key, int def)
    {
        return PlayerPrefs.GetInt(key, def);
    }

    public void SetFloat(string key, float value)
    {
        if (debug_save_cut == false)
        {
            PlayerPrefs.SetFloat(key, value);
        }
    }

    public float GetFloat(string key, float def)
    {
        return PlayerPrefs.GetFloat(key, def);
    }

    public void SetULong(string key, ulong value)
    {
        if (debug_save_cut == false)
        {
            PlayerPrefs.SetString(key, value.ToString());
        }
    }

    public ulong GetULong(string key, ulong def)
    {
        string ret_string = string.Empty;
        ret_string = PlayerPrefs.GetString(key, def.ToString());

        // An empty stored string gives 0 instead of reaching ulong.Parse. Any other text is parsed
        // as a decimal number.
        if (ret_string == string.Empty)
        {
            return 0;
        }

        return ulong.Parse(ret_string);
    }
}
