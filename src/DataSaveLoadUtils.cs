/*
 * Thin file helpers: SaveData replaces a file's whole contents, ClearData empties a file that
 * exists, and GetData returns the text, with a missing file and an empty file both reading as
 * empty.
 */
using UnityEngine;
using System.IO;

public class DataSaveLoadUtils
{
	public static void ClearData(string fileName)
	{
		if(File.Exists(fileName))
		{
			SaveData(fileName, string.Empty);
		}
	}

	public static void SaveData(string fileName, string data)
	{
		if(File.Exists(fileName))
		{
			File.Delete(fileName);
		}
		
		StreamWriter sw = File.CreateText(fileName);
		
		sw.Write(data);
		sw.Close();
	}
	
	public static string GetData(string fileName)
	{
		if(File.Exists(fileName))
		{
			return File.ReadAllText(fileName);	
		}
		else
		{
			return string.Empty;	
		}
	}	
}
