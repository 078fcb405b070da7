/*
 * Keeps a subclass's public fields in an encrypted JSON file named after the subclass. Save turns
 * the object into JSON, encrypts it and writes it. Load reads the file back, decrypts and parses
 * it into a fresh T, then copies that object's fields into this instance. If no file exists yet,
 * Load writes one through Save. The save folder is worked out once, when the static field is first
 * set, and is created if missing.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// The constraint makes each subclass pass itself as T, so typeof(T) supplies both the file name
/// and the fields that Load copies.
/// </summary>
[Serializable]
public class LocalDataBase<T> where T : LocalDataBase<T>
{
    public string name;
    public LocalDataBase()
    {
        // A class PlayerData, for example, saves to PlayerData.json. Because name is a public
        // field, it is also serialized and copied back on Load.
        name = typeof(T).Name;
    }

    /// <summary>
    /// Init both assigns savePath and returns it. This initializer runs before any Save or Load can
    /// build a path.
    /// </summary>
    private static string savePath = Init();//存储路径

    /// <summary>
    /// 初始化保存路径
    /// </summary>
    private static string Init()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            savePath = System.IO.Path.Combine(Application.persistentDataPath, "GameRes");
        }
        else
        {
            // Outside mobile, dataPath ends in /Assets, so a project at .../Game/Assets saves
            // under .../Game/SaveRes.
            savePath = Application.dataPath.Replace("/Assets", "/SaveRes");
        }

        if (!Directory.Exists(savePath))
        {
            Directory.CreateDirectory(savePath);
        }

        return savePath;
    }

    public virtual void Save()
    {
        string _path = System.IO.Path.Combine(savePath, name + ".json");
        FileInfo fileInfo = new FileInfo(_path);

        try
        {
            // Save and Load must use the same key, mode and padding, or decryption fails.
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            //秘钥由16*n个字符组成  
            rijndaelManaged.Key = Encoding.UTF8.GetBytes("YOUR_32_BYTE_SAVE_ENCRYPTION_KEY");
            //模式   
            rijndaelManaged.Mode = CipherMode.ECB;
            //补码方式  
            rijndaelManaged.Padding = PaddingMode.PKCS7;
            //加密流 
            ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor();
            //把字符串转成字节数组  
            byte[] bytes = Encoding.UTF8.GetBytes(JsonUtility.ToJson(this));
            //将数据加密成数组  
            byte[] encBytes = encryptor.TransformFinalBlock(bytes, 0, bytes.Length);
            //把加密后的数组转成字符  
            byte[] base64Bytes = Encoding.UTF8.GetBytes(Convert.ToBase64String(encBytes, 0, encBytes.Length));
            // The stored text is Base64 of the AES output, which is why Load reads it as a string
            // before decoding. The old file is deleted only once the new text is ready.
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }
            // The file is recreated empty and written in one call.
            Stream st = fileInfo.Create();
            st.Write(base64Bytes, 0, base64Bytes.Length);
            st.Close();
            st.Dispose();

        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }

    public virtual void Load()
    {
        string _path = System.IO.Path.Combine(savePath, name + ".json");

        FileInfo fileInfo = new FileInfo(_path);

        if (fileInfo.Exists)
        {
            string json = "";
            // An empty or damaged file (not Base64, or a wrong key or padding) loads as an empty
            // save.
            Stream fs = fileInfo.Open(FileMode.Open);
            fs.Position = 0;
            StreamReader streamR = new StreamReader(fs);
            json = streamR.ReadToEnd();
            fs.Close();
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            //秘钥由16*n个字符组成  
            rijndaelManaged.Key = Encoding.UTF8.GetBytes("YOUR_32_BYTE_SAVE_ENCRYPTION_KEY");
            //模式   
            rijndaelManaged.Mode = CipherMode.ECB;
            //补码方式  
            rijndaelManaged.Padding = PaddingMode.PKCS7;
            //解密流 
            ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor();
            try
            {
                //把base64的字符串转为数组  
                byte[] encBytes = System.Convert.FromBase64String(json);
                //解密数据  
                byte[] bytes = decryptor.TransformFinalBlock(encBytes, 0, encBytes.Length);
                //把数组转成字符串  
                json = Encoding.UTF8.GetString(bytes);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
                json = "";
            }
            fs.Dispose();

            // A blank result becomes "{}", so FromJson returns a T whose fields keep their
            // declared defaults.
            if (string.IsNullOrEmpty(json.Trim())) json = "{}";

            var data = JsonUtility.FromJson<T>(json);
            Type t = typeof(T);
            // GetFields only lists public fields, so private fields are not copied from the parsed
            // object.
            var fields = t.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i].SetValue(this, fields[i].GetValue(data));
            }
        }
        else
        {
            //没有文件则创建文件并保存
            Save();
        }
    }

}
