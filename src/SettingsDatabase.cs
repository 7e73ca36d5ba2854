/*
 * Keeps game settings in memory and stores them as JSON in a file under the persistent data path,
 * which Load reads back.
 */
using UnityEngine;

public class SettingsDatabase
{
	private const string SettingsKey = "__LB_SETTINGS";

	private settingsData m_Settings;
	public settingsData Settings{get{return m_Settings;}}

	private string fileName = string.Empty;
	public SettingsDatabase ()
	{
		fileName = Application.persistentDataPath + "/settings.ini";
		m_Settings = new settingsData();
	} // end of ctor

	public void Save(bool clear = false)
	{
		if(clear)
		{
			// Clearing empties the file and skips writing, so a later Load finds no text and keeps
			// the defaults.
			DataSaveLoadUtils.ClearData(fileName);
			return;
		}
		string data = Newtonsoft.Json.JsonConvert.SerializeObject(m_Settings);
		DataSaveLoadUtils.SaveData(fileName, data);
	}

	public void Load ()
	{
		string data = DataSaveLoadUtils.GetData(fileName);
		if(data != string.Empty)
		{
			settingsData values = Newtonsoft.Json.JsonConvert.DeserializeObject<settingsData>(data);
			// Text that deserializes to null leaves the current settings untouched.
			if(values != null)
			{
				m_Settings = values;
			}
		}
		else
		{
		}
	} // end of load

	public class settingsData
	{
		/// <summary>
		/// Static, so Json.NET neither writes nor reads it along with the instance fields.
		/// </summary>
		public static string Language = "English (United Kingdom)";
		public bool CustomCursor = false;
		public bool FullScreen = true;
		public bool ShoTips = true;
		public float MusicVolume = 0.2f;
		public float SoundVolume = 0.75f;
	}
}
