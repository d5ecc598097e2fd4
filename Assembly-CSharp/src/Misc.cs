/*
 * Static helpers that play animations, switch GameObjects on or off, and edit a simple key=value
 * config file. LoadCfgFile2Dict reads the file into a shared dictionary and remembers its path.
 * GetCfgValue and SetCfg read and change that dictionary, and SaveCfg writes it back to the
 * remembered path, so loading must come first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class Misc : MonoBehaviour
{
	/// <summary>
	/// Holds key/value pairs, plus comment, blank and malformed lines stored under synthetic keys
	/// ";0", ";1" and so on, so that saving can write those lines back as they were.
	/// </summary>
	private static Dictionary<string, string> CfgDict = new Dictionary<string, string>();

	private static string cfgFileFullName = "";

	public static void CrossFadeAnimation(GameObject GO, string Name)
	{
		if (GO != null && GO.GetComponent<Animation>() != null && GO.GetComponent<Animation>()[Name])
		{
			// Stopping a clip that is already playing makes CrossFade restart it instead of
			// continuing; Stop halts every clip on the component.
			if (GO.GetComponent<Animation>().IsPlaying(Name))
			{
				GO.GetComponent<Animation>().Stop();
			}
			GO.GetComponent<Animation>().CrossFade(Name);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public static void LoadCfgFile2Dict(string DirPath, string Name)
	{
		Misc.CfgDict.Clear();
		Misc.cfgFileFullName = Path.Combine(DirPath, Name);
		if (!File.Exists(Misc.cfgFileFullName))
		{
			// A missing file is created empty, so the read below finds no lines and the dictionary
			// stays empty.
			new StreamWriter(File.Create(Misc.cfgFileFullName), Encoding.Default).Close();
		}
		StreamReader streamReader = new StreamReader(Misc.cfgFileFullName, Encoding.Default);
		string text;
		int num = 0;
		while ((text = streamReader.ReadLine()) != null)
		{
			if (text.StartsWith(";") || string.IsNullOrEmpty(text))
			{
				Misc.CfgDict.Add(";" + num++, text);
			}
			else
			{
				// Split at the first '=' only, so "a=b=c" stores a = "b=c".
				string[] array = text.Split(new char[]
				{
					'='
				}, 2);
				if (array.Length >= 2)
				{
					// A repeated key keeps only its last value.
					if (Misc.CfgDict.ContainsKey(array[0]))
					{
						Misc.CfgDict[array[0]] = array[1];
					}
					else
					{
						Misc.CfgDict.Add(array[0], array[1]);
					}
				}
				else
				{
					Misc.CfgDict.Add(";" + num++, text);
				}
			}
		}
		streamReader.Close();
	}

	public static bool IsCfgDictEmpty()
	{
		return Misc.CfgDict.Count == 0;
	}

	public static string GetCfgValue(string key)
	{
		// Returns null when nothing is loaded but an empty string for a missing key, so callers
		// can tell the two apart; a file holding only a blank line is not empty, because that line
		// is stored.
		if (Misc.CfgDict.Count <= 0)
		{
			return null;
		}


		if (Misc.CfgDict.ContainsKey(key))
		{
			return Misc.CfgDict[key];
		}
		return "";
	}

	public static void SetCfg(string key, string value)
	{
		if (Misc.CfgDict.ContainsKey(key))
		{
			Misc.CfgDict[key] = value;
		}
		else
		{
			Misc.CfgDict.Add(key, value);
		}
	}

	public static void SaveCfg()
	{
		// Rewrites the whole file, writing synthetic-key entries verbatim and every other entry as
		// key=value.
		StreamWriter streamWriter = new StreamWriter(Misc.cfgFileFullName, false, Encoding.Default);
		IDictionaryEnumerator enumerator = Misc.CfgDict.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (enumerator.Key.ToString().StartsWith(";"))
			{
				streamWriter.WriteLine(enumerator.Value);
			}
			else
			{
				streamWriter.WriteLine(enumerator.Key + "=" + enumerator.Value);
			}
		}
		streamWriter.Close();
	}

	/// <summary>
	/// 隐藏或显示物体
	/// </summary>
	/// <param name="GO"></param>
	/// <param name="bActive"></param>
	public static void SetActive(GameObject GO, bool bActive)
	{
		if ((bool)GO )
		{
			if (bActive)
			{
				Activate(GO.transform, true);
			}
			else
			{
				Deactivate(GO.transform);
			}
		}
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}

	public static void SetActiveSelf(Component go, bool state)
	{
		if (go != null)
			go.gameObject.SetActive(state);
	}

	public static void SetActive(Component GO, bool bActive)
	{
		if (GO != null)
		{
			if (bActive)
			{
				Activate(GO.transform, true);
			}
			else
			{
				Deactivate(GO.transform);
			}
		}
	}

	static void Activate(Transform t, bool compatibilityMode)
	{
		SetActiveSelf(t.gameObject, true);

		if (compatibilityMode)
		{
			// If any child is already active, the children are left alone. Otherwise each child is
			// activated and the same rule is applied beneath it, so a parent with two inactive
			// children gets both turned on.
			for (int i = 0, imax = t.childCount; i < imax; ++i)
			{
				if (t.GetChild(i).gameObject.activeSelf)
					return;
			}

			for (int i = 0, imax = t.childCount; i < imax; ++i)
				Activate(t.GetChild(i), true);
		}
	}

	static void Deactivate(Transform t)
	{
		SetActiveSelf(t.gameObject, false);
	}
}
