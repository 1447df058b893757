/*
 * Checks at startup whether a named asset bundle file exists in the persistent data folder and
 * shows the result as on-screen text. Pressing Escape quits the app.
 */
using UnityEngine;
using System.IO;

public class Test : MonoBehaviour
{
	string strResult = "Waitting...";

	void Start()
	{
		FindAssetBundle();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit ();
		}
	}

	void OnGUI()
	{
		// Scales all GUI drawing so that a 240 by 400 layout fills the screen. For example, on a
		// 480x800 screen every rectangle is drawn at double size.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 240.0f, Screen.height / 400.0f, 1.0f));

		GUI.Box(new Rect (10, 10, 200, 25), strResult);

		GUI.Box(new Rect (10, 50, 200, 25), strResult);
	}

	void FindAssetBundle()
	{
        string assetbundle_name = "CharacterInfo.android.unity3d";

		string file_path = string.Empty;
		string prefix_form = string.Empty;

		prefix_form = "jar:file://";
		file_path = Application.persistentDataPath + "/" + assetbundle_name;

		string backpath = prefix_form + file_path;

		if (File.Exists(file_path))
		{
			strResult = "Find AssetBundle";
		}
		else
		{
			strResult = "Failed Find AssetBundle";
		}
	}
}
