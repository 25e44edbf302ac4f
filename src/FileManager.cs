/*
 * Stores a camera offset in a small binary settings file and loads JPG images from the streaming
 * assets folder as textures. Awake makes sure the settings folder exists and caches the list of
 * image paths once. LoadTexture and ReLoadTexture index into that cached list through
 * m_ShererTexNo. SaveData and LoadData share one layout of four doubles.
 */
using UnityEngine;
using System.IO;

public class FileManager : MonoBehaviour
{
    /// <summary>
    /// Written first by SaveData and replaced by whatever version LoadData reads.
    /// </summary>
    private float       m_SaveFileVer = 1.0f;

    private string      SettingFilePath = "savedata";
    private string      SettingFileName = "SettingData.dat";

    private GameSceneManager GameSceneManagerData;

    private string[]    m_ImageFileList = null;
    public Vector3  m_SaveCameraOffset;

    private Texture2D m_SetTexture;

    public int m_ShererTexNo = 0;
    private void Start()
    {
    }

    private void Update()
    {
    }

    void Awake()
    {
        GameSceneManagerData = GetComponent<GameSceneManager>();

        CreateDirectory();

        CreateImageFileList();
    }

    private string GetShererImageFilePath()
    {
        if (Application.isEditor)
        {
            return Application.streamingAssetsPath;
        }
        else
        {
            return Application.streamingAssetsPath;
        }
    }

    private string GetFilePath()
    {
        if (Application.isEditor)
        {
            // In the editor, settings live under the streaming assets folder; elsewhere they live
            // under the persistent data folder.
            return Application.streamingAssetsPath + "/" + SettingFilePath;
        }
        else
        {
            return Application.persistentDataPath + "/" + SettingFilePath;
        }
    }

    private string GetFileName()
    {
        return GetFilePath() + "/" + SettingFileName;
    }

    private bool CreateDirectory()
    {
        if(!Directory.Exists(GetFilePath()))
        {
            Directory.CreateDirectory(GetFilePath());
            return true;
        }
        return true;
    }

    private void CreateImageFileList()
    {
        // Built once in Awake, so images added later are not listed until this runs again.
        m_ImageFileList = Directory.GetFiles(GetShererImageFilePath(), "*.JPG");
    }

    public int GetTexFileMax()
    {
        return m_ImageFileList.Length;
    }

    public Texture ReLoadTexture()
    {
        return LoadTexture(m_ShererTexNo);
    }

    Texture LoadTexture(int no)
    {
        // An out-of-range index such as -1, or one equal to the list length, becomes 0. The index
        // is kept in m_ShererTexNo so that ReLoadTexture returns the same image. At least one
        // listed image is needed.
        m_ShererTexNo = no;
        //読み込む画像ファイルの範囲外のインデックスを指定した場合0に設定
        if (m_ShererTexNo < 0 || m_ShererTexNo >= GetTexFileMax())
        {
            m_ShererTexNo = 0;
        }

        Texture tex = ReadTexture(m_ImageFileList[m_ShererTexNo], 3584, 1792);

        return tex;
    }

    byte[] ReadPngFile(string path)
    {
        System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        System.IO.BinaryReader bin = new System.IO.BinaryReader(fileStream);
        // Reads the whole file into memory in one call.
        byte[] values = bin.ReadBytes((int)bin.BaseStream.Length);
        bin.Close();

        return values;
    }

    Texture ReadTexture(string path, int width, int height)
    {
        byte[] readBinary = ReadPngFile(path);

        // LoadImage decodes PNG or JPG bytes and resizes the texture to match the image, so
        // 3584x1792 is only the starting size.
        m_SetTexture = new Texture2D(width, height, TextureFormat.RGBA32, false);
        m_SetTexture.LoadImage(readBinary);

        return m_SetTexture;
    }

    public void LoadData()
    {
        string strPath = GetFileName();
        if (!File.Exists(strPath))
        {
            // With no file, the current version and offset stay as they are.
            Debug.Log("not file : " + strPath.ToString() + "\n");
            return;
        }

        FileStream fileStream = new FileStream(strPath, FileMode.Open, FileAccess.Read);

        BinaryReader binaryReader = new BinaryReader(fileStream);

        if (binaryReader != null)
        {
            // Layout: the version, then x, y and z, each as a double, 32 bytes in all. The offset
            // is read only when the version equals 1.0; otherwise it keeps its current value.
            m_SaveFileVer = (float)binaryReader.ReadDouble();

            if (m_SaveFileVer == 1.0f)
            {
                m_SaveCameraOffset.x = (float)binaryReader.ReadDouble();
                m_SaveCameraOffset.y = (float)binaryReader.ReadDouble();
                m_SaveCameraOffset.z = (float)binaryReader.ReadDouble();
            }

            binaryReader.Close();
        }
    }

    public void SaveData()
    {
        CreateDirectory();
                
        // FileMode.Create replaces any existing file.
        FileStream fileStream = new FileStream(GetFileName(), FileMode.Create, FileAccess.Write);
        BinaryWriter binaryWriter = new BinaryWriter(fileStream);

        binaryWriter.Write((double)m_SaveFileVer);

        binaryWriter.Write((double)m_SaveCameraOffset.x);
        binaryWriter.Write((double)m_SaveCameraOffset.y);
        binaryWriter.Write((double)m_SaveCameraOffset.z);

        binaryWriter.Close();
    }
}
