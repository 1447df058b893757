// Stand-in for NGUI (Tasharen's UI kit): NGUITools, EventDelegate and Localization (the `Localization` text asset:
// a header "KEY,<language>,<language>..." then one key a line, comma separated, quotes allowing commas).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class NGUITools
{
    public static void Destroy(UnityEngine.Object obj)
    {
        GameObject go = obj as GameObject;
        if (go != null)
            go.transform.parent = null;
        UnityEngine.Object.Destroy(obj);
    }

    public static bool GetActive(this GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

}

// A call wired in the editor: a method by name on a target component.
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    /// <summary>
    /// This stub sends methodName as a message to target's object, so every component there that
    /// has the method answers and no arguments are passed; NGUI's EventDelegate calls the method on
    /// target itself.
    /// </summary>
    public void Execute()
    {
        if (target != null)
            target.SendMessage(methodName);
    }
}

public static class Localization
{
    static Dictionary<string, string[]> table;
    static string[] languages = new string[0];
    static int current;

    public static Dictionary<string, string[]> dictionary
    {
        get
        {
            if (table == null)
                Load();
            return table;
        }
    }

    static string[] knownLanguages
    {
        get
        {
            if (table == null)
                Load();
            return languages;
        }
    }

    public static string language
    {
        get { return knownLanguages.Length > current ? languages[current] : ""; }
        set
        {
            int i = Array.IndexOf(knownLanguages, value);
            if (i < 0)
                return;
            current = i;
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                if (go.transform.parent == null)
                    go.BroadcastMessage("OnLocalize");
        }
    }

    public static string Get(string key)
    {
        string[] values;
        return dictionary.TryGetValue(key, out values) && values.Length > current ? values[current] : key;
    }

    static void Load()
    {
        table = new Dictionary<string, string[]>();
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null)
            return;
        string[] lines = asset.text.Replace("\r", "").Split('\n');
        languages = Split(lines[0]).Skip(1).ToArray();
        foreach (string line in lines.Skip(1).Where(l => l.Length > 0))
        {
            List<string> cells = Split(line);
            table[cells[0]] = cells.Skip(1).Select(c => c.Replace("\\n", "\n")).ToArray();
        }
    }

    static List<string> Split(string line)
    {
        List<string> cells = new List<string>();
        System.Text.StringBuilder cell = new System.Text.StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
            {
                cell.Append('"');
                i++;
            }
            else if (c == '"')
                quoted = !quoted;
            else if (c == ',' && !quoted)
            {
                cells.Add(cell.ToString());
                cell.Clear();
            }
            else
                cell.Append(c);
        }
        cells.Add(cell.ToString());
        return cells;
    }
}
