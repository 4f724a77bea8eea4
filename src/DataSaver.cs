/*
 * Saves, loads and deletes objects as pretty-printed JSON text files under
 * Application.persistentDataPath, each at <folder>/<name>.txt. Saving and loading take the folder
 * name as an argument. Deleting and counting work only on the data folder, which CCMenuScript uses
 * for PlayerInfo saves.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;


public class DataSaver
{

    public static void saveData<T>(T dataToSave, string dataFileName, string pathFolderName)
    {
        // For the name hero and the folder data, the path becomes
        // <persistentDataPath>/data/hero.txt.
        string tempPath = Path.Combine(Application.persistentDataPath, pathFolderName);
        //datafilename = name
        tempPath = Path.Combine(tempPath, dataFileName+".txt");



        // JsonUtility writes only the fields it can serialize, such as public ones, and true asks
        // for indented output.
        string jsonData = JsonUtility.ToJson(dataToSave,true);
        byte[] jsonByte = Encoding.UTF8.GetBytes(jsonData);

        // The folder is created on the first save, so loadData finds it missing only before
        // anything was saved there.
        if(!Directory.Exists(Path.GetDirectoryName(tempPath))) 
        {
            Directory.CreateDirectory(Path.GetDirectoryName(tempPath));
        }

        // Write errors are caught and logged as warnings, and saveData returns nothing either way.
        try
        {
            File.WriteAllBytes(tempPath, jsonByte);
            Debug.LogError("Saved Data to: " + tempPath.Replace("/", "\\"));
        }
        catch(Exception e)
        {
            Debug.LogWarning("Failed To PlayerInfo Data to: " + tempPath.Replace("/", "\\"));
            Debug.LogWarning("Error: " + e.Message);
        }


    }

    public static T loadData<T>(string dataFileName, string pathFileName)
    {
        string tempPath = Path.Combine(Application.persistentDataPath, pathFileName);
        //data +dateifilename = name
        tempPath = Path.Combine(tempPath, dataFileName+".txt");

        if(!Directory.Exists(Path.GetDirectoryName(tempPath)))
        {
            Debug.LogWarning("Directory does not exist");
            // A missing folder and a missing file both return default(T), which is null for the
            // class types loaded in these files, so callers check for null.
            return default(T);
        }

        if(!File.Exists(tempPath))
        {
            Debug.Log("File "+tempPath+" does not exist");
            return default(T);
        }

        byte[] jsonByte = null;
        try
        {
            jsonByte = File.ReadAllBytes(tempPath);
            Debug.Log("Loaded Data from: " + tempPath.Replace("/", "\\"));
        }
        catch(Exception e)
        {
            Debug.LogWarning("Failed To Load Data from: " + tempPath.Replace("/", "\\"));
            Debug.LogWarning("Error: " + e.Message);
        }

        string jsonData = Encoding.UTF8.GetString(jsonByte);
        return JsonUtility.FromJson<T>(jsonData);



    }

    /// <summary>
    /// Looks only in the data folder, and returns true only when File.Delete completed without an
    /// exception.
    /// </summary>
    public static bool deleteData(string dataFileName)
    {

        bool success = false;

        string tempPath = Path.Combine(Application.persistentDataPath, "data");
        tempPath = Path.Combine(tempPath, dataFileName + ".txt");

        if (!Directory.Exists(Path.GetDirectoryName(tempPath)))
        {
            Debug.LogWarning("Directory does not exist");
            return false;
        }

        if (!File.Exists(tempPath))
        {
            Debug.Log("File does not exist");
            return false;
        }

        try
        {
            File.Delete(tempPath);
            Debug.Log("Data deleted from: " + tempPath.Replace("/", "\\"));
            success = true;
        }
        catch(Exception e)
        {
            Debug.LogWarning("Failed To Delete Data: " + e.Message);
        }

        return success;

    }

    /// <summary>
    /// Counts every file in the data folder, whatever its extension.
    /// </summary>
    public static int getFilesCount()
    {
        DirectoryInfo dr = new DirectoryInfo(Path.Combine(Application.persistentDataPath, "data"));
        return dr.GetFiles().Length;
    }
}
