/*
 * Reads build settings once from the AppSettings text asset in Resources and exposes them as
 * read-only static properties. The static constructor parses the XML and walks body, then Build,
 * then each setting node with FindNode. It reads each node's text with GetValue, splits the
 * language list and picks one with GetLanguage, then caches the screen size. It runs on the first
 * access of any member, so Resources and Screen are read at that moment.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AppSettings
{
	private static bool banner;
	private static string boundle;
	private static float screenWidth;
	private static float screenHeight;
	private static SystemLanguage language = SystemLanguage.Unknown;
	
	static AppSettings()
	{
		string bundlePath = "AppSettings";
		TextAsset bindata = Resources.Load(bundlePath) as TextAsset;

		XMLParser parser = new XMLParser();
        XMLNode xmlsettings = parser.Parse(bindata.text);
		
        XMLNodeList appsettings = (XMLNodeList)xmlsettings["body"];
		XMLNodeList buildsettings = FindNode(appsettings, "Build");
		
		XMLNodeList bannersettings = FindNode(buildsettings, "Banner");
		banner = Boolean.Parse(GetValue(bannersettings, "Banner"));
		
		XMLNodeList bundlesettings = FindNode(buildsettings, "BundleIdentifier");
		boundle = GetValue(bundlesettings, "BundleIdentifier");

        XMLNodeList languagesettings = FindNode(buildsettings, "Language");
        string strLangs = GetValue(languagesettings, "Language");

        List<string> avail_langs = new List<string>();

        // Splits on ';', so "English;Russian" adds English and then Russian. A trailing ';' leaves
        // an empty remainder, which the length check below drops.
        while (strLangs.IndexOf(";") > 0)
        {
            int n = strLangs.IndexOf(";");
            avail_langs.Add(strLangs.Substring(0, n));
            strLangs = strLangs.Substring(n + 1);
        }
        if (strLangs.Length > 0)
        {
            avail_langs.Add(strLangs);
        }

        language = GetLanguage(avail_langs);

		screenWidth = Screen.width;
		// With a banner the usable height is 84% of the screen, so 1920 px gives 1612.8. The
		// remaining 16% is the share BannerSetup gives the banner.
		screenHeight = Banner ? Screen.height * 0.84f : Screen.height;
	}
	
	public static bool Banner
	{
		get { return banner; }
	}
	
	public static string Boundle
	{
		get {return boundle;}
	}

    public static SystemLanguage Language
	{
		get { return language; }
	}
	
	public static float ScreenWidth
	{
		get {return screenWidth;}
	}
	
	public static float ScreenHeight
	{
		get {return screenHeight;}
	}
	
    /// <summary>
    /// Returns the child list under key from the last node in source that has it. Returns null if
    /// none has it or the lookup throws.
    /// </summary>
    private static XMLNodeList FindNode(XMLNodeList source, object key)
    {
		try
		{
	        XMLNodeList nodelist = null;
	
	        foreach (XMLNode node in source)
	        {
	            if (node.ContainsKey(key))
	            {
	                nodelist = (XMLNodeList)node[key];
	            }
	        }
	
	        return nodelist;
		}
		catch (Exception ex)
		{
			Debug.Log("FindNode: " + ex.Message);
			return null;
		}
    }
	
	/// <summary>
	/// Returns the _text of the last node whose _name equals key. Returns an empty string when none
	/// matches, or null if reading fails.
	/// </summary>
	private static string GetValue(XMLNodeList source, object key)
	{
		try
		{
			string result = string.Empty;
			foreach (XMLNode node in source)
			{
				if (node["_name"].ToString() == key.ToString())
				{
					result = node["_text"].ToString();
				}
			}
			return result;
		}
		catch (Exception ex)
		{
			Debug.Log("FindNode: " + ex.Message);
			return null;
		}
	}

    /// <summary>
    /// Picks the device language when it is listed, else the first listed one, and English only for
    /// an empty list. A Russian device with "English;German" gets English, and Enum.Parse throws on
    /// a name SystemLanguage lacks.
    /// </summary>
    private static SystemLanguage GetLanguage(List<string> langs)
    {
        SystemLanguage sl = SystemLanguage.Unknown;

        foreach (string s in langs)
        {
            SystemLanguage availLang = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), s);
            if (Application.systemLanguage == availLang)
            {
                sl = availLang;
            }
        }

        if (sl == SystemLanguage.Unknown)
        {
            return langs.Count > 0 ? (SystemLanguage)Enum.Parse(typeof(SystemLanguage), langs[0]) : SystemLanguage.English;
        }

        return sl;
    }
}
