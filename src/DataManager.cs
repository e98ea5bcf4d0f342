/*
 * Loads, keeps and writes the player's save through LitJson as JSON of the form {"PlayerData":
 * {...}}. OnInit loads or creates the save at the default path. It then scans persistentDataPath
 * and collects every .json save by full path. InitPlayerData assigns m_PlayerData as a side
 * effect, so the scan stores the current data and restores it afterwards. SetCurrentPathAndData
 * redirects later SaveData calls to another file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;
using System.Text;
using System;


public class DataManager : MonoSingleton<DataManager>
{
    /// <summary>
    /// Scratch wrapper reused by each write and cleared first, so the JSON only ever holds the one
    /// "PlayerData" key.
    /// </summary>
    private Dictionary<string, object> m_SaveDataDic;

    private PlayerData m_PlayerData;
    public PlayerData PlayerData => m_PlayerData;

    private Dictionary<string, PlayerData> m_PlayerAllData;
    public Dictionary<string, PlayerData> PlayerAllData => m_PlayerAllData;

    private string m_CurrentPath;
    public string CurrentPath => m_CurrentPath;

    public override void OnInit()
    {
        base.OnInit();
        m_CurrentPath = ConstValue.Json_PlayerData;
        m_SaveDataDic = new Dictionary<string, object>();
        // The return value is ignored; what matters is that m_PlayerData gets assigned, because
        // the next line dereferences it.
        InitPlayerData(CurrentPath);
        Debug.Log("PlayerData.MyAllMoney====>" + PlayerData.MyAllMoney);
        CunDangFileTime();
        // Scans every .json save; the data read from CurrentPath stays the current data.
        CheckFileAndShow();
    }

    /// <summary>
    /// Builds fresh defaults through CreatOneInit, writes them to FullName at once and makes them
    /// the current data.
    /// </summary>
    private PlayerData CreatePlayerData(string FullName)
    {
        m_SaveDataDic.Clear();
        m_PlayerData = new PlayerData();
        m_PlayerData.CreatOneInit();
        m_SaveDataDic.Add("PlayerData", m_PlayerData);
        string jsonStr = JsonMapper.ToJson(m_SaveDataDic, false);
        Utils.CreateFile(FullName, Encoding.UTF8.GetBytes(jsonStr));
        return m_PlayerData;
    }

    /// <summary>
    /// A missing file creates defaults; unparsable JSON is logged and gives defaults in memory,
    /// leaving the broken file as it is. Valid JSON without a "PlayerData" key falls through and
    /// returns null without touching m_PlayerData.
    /// </summary>
    private PlayerData InitPlayerData(string FullName)
    {
        if (!File.Exists(FullName))
        {
            return CreatePlayerData(FullName);
        }
        else
        {
            string read = Utils.ReadFile(FullName);

            try
            {
                JsonData jsonDataObj = JsonMapper.ToObject(read);
                if (jsonDataObj.HasValue("PlayerData"))
                {
                    return m_PlayerData = JsonMapper.ToObject<PlayerData>(jsonDataObj["PlayerData"].ToJson(false, false));
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
                m_PlayerData = new PlayerData();
                m_PlayerData.CreatOneInit();
                return m_PlayerData;
            }
        }

        return null;
    }

    public void SaveData()
    {
        m_SaveDataDic.Clear();
        // A null current save is written as a bare PlayerData without CreatOneInit, unlike the
        // create path.
        if (m_PlayerData == null)
        {
            m_PlayerData = new PlayerData();
        }
        m_SaveDataDic.Add("PlayerData", m_PlayerData);
        string jsonStr = JsonMapper.ToJson(m_SaveDataDic, false);
        Utils.CreateFile(CurrentPath, Encoding.UTF8.GetBytes(jsonStr));
    }

    private void InitOfflineData()
    {
    }
    /// <summary>
    /// Each call builds a new dictionary, so a dictionary returned by an earlier call keeps its old
    /// contents.
    /// </summary>
    public Dictionary<string, PlayerData> CheckFileAndShow()
    {
        m_PlayerAllData = new Dictionary<string, PlayerData>();
        string pathStr = Application.persistentDataPath;
        if (!Directory.Exists(pathStr))
        {
            return null;
        }
        DirectoryInfo directoryInfo = new DirectoryInfo(pathStr);
        FileInfo[] files = directoryInfo.GetFiles("*", SearchOption.AllDirectories);
        PlayerData current = m_PlayerData;

        foreach (FileInfo file in files)
        {
            if (!file.Name.EndsWith(".meta") && file.Name.EndsWith(".json"))
            {
                // Keys are full paths, so each is unique; a value is null for valid JSON that
                // lacks the "PlayerData" key.
                m_PlayerAllData.Add(file.FullName, InitPlayerData(file.FullName));
            }
        }
        // Undoes the overwrites that InitPlayerData made for each scanned file.
        m_PlayerData = current;

        return PlayerAllData;
    }

    public void SetCurrentPathAndData(string pathStr, PlayerData pd)
    {
        m_CurrentPath = pathStr;
        m_PlayerData = pd;
        // Clears the same instance CheckFileAndShow returned, so callers holding it see it empty;
        // it depends on a prior scan, which OnInit performs.
        m_PlayerAllData.Clear();
    }


    /// <summary>
    /// Only builds and logs a path; no file is created. The name is PlayerData plus local time as
    /// year_month_day_hour_minute_second.
    /// </summary>
    public string CunDangFileTime()
    {
        string curPath = Application.persistentDataPath + "/PlayerData" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".json";
        Debug.LogError(curPath);
        return curPath;
    }
}
