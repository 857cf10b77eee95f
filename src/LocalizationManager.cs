/*
 * Loads key-to-text tables for two languages from the "lang" text resource and serves strings for
 * the current language. The single instance is created lazily through GetInstance, which also
 * fixes the starting language from PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizationManager 
{
	//中文简写  
	private const string chinese = "zh";  
	//英文简写  
	private const string english = "en";  
	//语言文件名  
	private const string mytextlang = "lang";
	//语言  
	public string language = "zh";
	private static LocalizationManager _instance;  
	Dictionary<string, string> chineseTexts = new Dictionary<string, string>();
	Dictionary<string, string>englishTexts = new Dictionary<string, string>();
	
	/// <summary>
	/// Each non-empty line is split on '='. The line "k=a=b" stores "a" as k's Chinese text and "b"
	/// as its English text. A line with fewer than two '=' signs throws, and so does a repeated
	/// key.
	/// </summary>
	public LocalizationManager(){
		TextAsset lang = Resources.Load<TextAsset>(mytextlang);
		string text = lang.text;
		string[] lines = text.Split('\n');
		foreach (string line in lines)
		{
			if (string.IsNullOrEmpty(line)) {
				continue;
			}
			string[] parts = line.Split('=');
			chineseTexts.Add (parts[0], parts[1]);
			englishTexts.Add (parts[0], parts[2]);
		}
	}
	 
	
	/// <summary>
	/// The first access loads the resource. If no language is saved yet, it seeds PlayerPrefs from
	/// Constant.Language, choosing "en" only when that equals "en", then applies the saved value.
	/// </summary>
	public static LocalizationManager GetInstance{  
		get{  
			if(_instance == null){  
				_instance = new LocalizationManager();
				if (PlayerPrefs.HasKey(mytextlang) == false)
                {
                    if (Constant.Language == english)
                    {
                        PlayerPrefs.SetString(mytextlang, english);
                    }
                    else
					    PlayerPrefs.SetString(mytextlang, chinese);
				}
				_instance.setLang(PlayerPrefs.GetString(mytextlang));  
			}  
			return _instance;  
		}  
	}  
	
	public void setLang(string lan){  
		language = lan;  
		PlayerPrefs.SetString(mytextlang,lan);  
	}  
	/// <summary>
	/// Any language other than "zh" reads the English table. A missing key returns null.
	/// </summary>
	public string GetValue(string key)
	{
		if (language == chinese)
		{
			if (chineseTexts.ContainsKey (key) == false) {
				return null;
			}
			string value =null;		
			chineseTexts.TryGetValue (key,out value);
			return value;
		}
		else{
			if (englishTexts.ContainsKey(key) == false) {
				return null;
			}
			string value =null;		
			englishTexts.TryGetValue (key,out value);
			return value;
		}
	}
	
}
