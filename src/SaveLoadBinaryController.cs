/*
 * Persists one SaveDataBundle as a BinaryFormatter stream in a single file under the persistent
 * data path. Save writes the bundle and Load reads it back.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class SaveLoadBinaryController
{
    public static void Save(GPG_CloudSaveSystem.SaveDataBundle infoSave)
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(Application.persistentDataPath + "/infdefBundle.lu", FileMode.OpenOrCreate);
        bf.Serialize(file, infoSave);
        file.Close();
    }

    public static GPG_CloudSaveSystem.SaveDataBundle Load()
    {
        GPG_CloudSaveSystem.SaveDataBundle save;
        if (File.Exists(Application.persistentDataPath + "/infdefBundle.lu"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = new FileStream(Application.persistentDataPath + "/infdefBundle.lu", FileMode.Open);
            // The as cast yields null if the stream holds another type, and a missing file also
            // returns null, so callers must handle null.
            save = bf.Deserialize(file) as GPG_CloudSaveSystem.SaveDataBundle;
            file.Close();
            return save;
        }
        else
            return null;
    }
}
