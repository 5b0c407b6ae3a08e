/*
 * Holds the player's money, gold, item counts and box counts. Each FlyGUI that wakes becomes
 * FlyGUI.init and replaces its data with gamedata.json from the persistent data folder when that
 * file exists. SaveGameData writes the data back to that file as JSON.
 */
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class FlyGUI : MonoBehaviour
{
    public static FlyGUI init;

    public GameData myData;
    public GameObject aeroplaneDot;
    public GameObject warehouseDot;

    private string SavePath => Path.Combine(Application.persistentDataPath, "gamedata.json");

    private void Awake()
    {
        init = this;
        if (File.Exists(SavePath))
            myData = JsonUtility.FromJson<GameData>(File.ReadAllText(SavePath));
    }
    public void SaveGameData()
    {
        File.WriteAllText(SavePath, JsonUtility.ToJson(myData));
    }
}

[System.Serializable]
public class GameData
{
    public ObscuredInt money;
    public ObscuredInt gold;
    public ObscuredInt[] myItems = new ObscuredInt[100];
    public ObscuredInt[] myBoxes = new ObscuredInt[3];
}
