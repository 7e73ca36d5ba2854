using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Player Manager Class - handles the creation, deletion and save/load of player data as per the above class
/// </summary>
public class PlayerManager
{
    /// <summary>
    /// This is the root object written to the save file. It holds every user plus the name of the
    /// current one.
    /// </summary>
    private class PlayerManagerData
    {
        public string m_CurrentUser = string.Empty;
        public IList<PlayerData> m_Users = new List<PlayerData>();
    }

    private PlayerManagerData m_Data;
    private string m_CurrentErrorMessage = string.Empty;
    private string m_DataStorePrefix = string.Empty;
    private string fileName = string.Empty;
    const string DATA_STORE_KEY_NAME = "__PLAYER_DATA";
    private string DATA_STORE_KEY
    {
        get
        {
            return m_DataStorePrefix + DATA_STORE_KEY_NAME;
        }
    }

    public PlayerManager(string keyPrefix)
    {
		// On a Windows standalone build with SaveAccessable, the name is relative and resolves
		// against the working directory. Otherwise the file lives under persistentDataPath.
		if( DataCapture.SaveAccessable && Application.platform == RuntimePlatform.WindowsPlayer )
		{
			fileName = DATA_STORE_KEY_NAME + ".json";
		}
		else
		{
			fileName = Application.persistentDataPath + "/DB" + DATA_STORE_KEY_NAME + ".json";
		}

        Debug.LogError("Data loaded from: " + fileName);

        m_DataStorePrefix = keyPrefix;
        m_Data = new PlayerManagerData();
    }

    /// <summary>
    /// gets the current user
    /// </summary>
    public PlayerData CurrentUser { get; protected set; }

    /// <summary>
    /// loads the player data
    /// </summary>
    public void Load()
    {
        string jsonData = DataSaveLoadUtils.GetData(fileName);
        if (jsonData != null && jsonData != string.Empty)
        {
            // DeserializeObject can return null, for example for the JSON text null. The next line
            // covers that case.
            m_Data = JsonConvert.DeserializeObject<PlayerManagerData>(jsonData);
        }

        m_Data = (m_Data == null) ? (new PlayerManagerData()) : m_Data;
        // CurrentUser is null when the stored name matches no user, including on first run.
        CurrentUser = GetUser(m_Data.m_CurrentUser);
    }

    /// <summary>
    /// saves the player data
    /// </summary>
    public void Save(bool clear = false)
    {
        if(clear)
        {
            // This removes only the stored data. m_Data in memory is left as it was, and a later
            // Save writes it back.
            DataSaveLoadUtils.ClearData(fileName);
        }
        else
        {
            string jsonData = JsonConvert.SerializeObject(m_Data);
            DataSaveLoadUtils.SaveData(fileName, jsonData);
        }
    }

    /// <summary>
    /// gets the player data for the required username
    /// </summary>
    /// <param name="username"></param>
    public PlayerData GetUser(string username)
    {
        // Names are compared exactly and case-sensitively, and the first match wins.
        return m_Data.m_Users.Where(cUser => cUser.Name == username).FirstOrDefault();
    }

    /// <summary>
    /// gets the number of player data users
    /// </summary>
    /// <returns></returns>
    public int GetUserCount()
    {
        return m_Data.m_Users.Count;
    }

    /// <summary>
    /// gets the names to the registered players
    /// </summary>
    /// <returns></returns>
    public string[] GetUserNames()
    {
        return m_Data.m_Users.Select(cUser => cUser.Name).ToArray();
    }

    /// <summary>
    /// checks if the player with the required usename exists
    /// </summary>
    /// <param name="username"></param>
    /// <returns></returns>
    public bool UserExists(string username)
    {
        return GetUser(username) != null;
    }

    /// <summary>
    /// switches player to the required user
    /// </summary>
    /// <param name="username"></param>
    public bool SwitchToUser(string username)
    {
        if (!UserExists(username))
        {
            return false;
        }

        m_Data.m_CurrentUser = username;
        CurrentUser = GetUser(username);
        // Every successful switch writes the file at once.
        Save();
        return true;
    }

    /// <summary>
    /// switches to the player data at the given index
    /// </summary>
    /// <param name="idx"></param>
    private void SwitchToUserIdx(int idx)
    {
        // An index past the end leaves no current user and an empty stored name. This happens when
        // the last user has been deleted.
        CurrentUser = (idx < m_Data.m_Users.Count) ? m_Data.m_Users[idx] : null;
        m_Data.m_CurrentUser = (CurrentUser != null) ? CurrentUser.Name : string.Empty;
        Save();
    }

    /// <summary>
    /// creates a new user with the required name
    /// </summary>
    /// <param name="username"></param>
    public bool AddNewUser(string username)
    {
        if (UserExists(username))
        {
            m_CurrentErrorMessage = "Username already exists";
            return false;
        }

        PlayerData newData = new PlayerData(username);
        m_Data.m_Users.Add(newData);
        // Only the very first user becomes current automatically. Later users need SwitchToUser.
        if (m_Data.m_Users.Count == 1)
        {
            SwitchToUserIdx(0);
        }

        Save();
        return true;
    }

    /// <summary>
    /// Deletes the user with the required username
    /// </summary>
    /// <param name="username"></param>
    public bool DeleteUser(string username)
    {
        if (!UserExists(username))
        {
            return false;
        }

        PlayerData userData = GetUser(username);
        m_Data.m_Users.Remove(userData);
        // Deleting the current user moves to whoever is now first in the list, or to none.
        if (CurrentUser == userData)
        {
            SwitchToUserIdx(0);
        }

        Save();
        return true;
    }

    /// <summary>
    /// returns an error message
    /// </summary>
    public string GetErrorMessage()
    {
        return "Error";
    }
}
