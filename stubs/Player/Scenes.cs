// Stand-in for the Unity player: the scenes' content that no code creates. For each scene, its objects (a name,
// the components it carries by class name, whether it starts active, its parent, its inspector values), the
// length of each scene array that the code indexes by a fixed count, the prefabs the code loads where the
// placeholder rule falls short, and the models' clips. Each area's part is in its own file (*Table.cs).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
    public class SceneObject
    {
        public string Name;
        public string[] Components;
        public bool Active = true;
        public string Parent;
        public Vector3? Position;
        public string Layer;
        public string Tag;
        // False for a prefab's object that holds only what the table gives: no placeholder fields, GetComponent adds nothing.
        public bool Placeholder = true;
        // Inspector values by "field" or "Type.field" (see Program.Value for their forms).
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public SceneObject(string name, params string[] components)
        {
            Name = name;
            Components = components;
        }
    }

    public static class Scenes
    {
        public static readonly Dictionary<string, SceneObject[]> Table = Join(PrototypeTable.Scenes, ToolTable.Scenes, new Dictionary<string, SceneObject[]>
        {
            ["LoginScene"] = new[]
            {
                new SceneObject("Database", "DB", "UserInfo", "AWSDynamoDB", "yGametime"),
                new SceneObject("UI Root", "UIRoot"),
                new SceneObject("Camera", "Camera", "AudioSource") { Parent = "UI Root" },
                new SceneObject("GoogleLogin", "jGoogleLogin") { Parent = "UI Root" },
                new SceneObject("PopupNickName", "PopupNickname") { Parent = "UI Root", Active = false },
            },
            ["Mainmenu"] = MenuTable.Objects.Concat(ShopTable.Objects).Concat(LobbyTable.Objects).ToArray(),
            ["Battle"] = BattleTable.Objects,
        });

        // "Class.field": the length of an array the code indexes by a fixed count.
        public static readonly Dictionary<string, int> ArrayLengths = Join(MenuTable.ArrayLengths, ShopTable.ArrayLengths,
            LobbyTable.ArrayLengths, BattleTable.ArrayLengths, PrototypeTable.ArrayLengths);

        // The prefabs by the path the code loads; the first object is the root.
        public static readonly Dictionary<string, SceneObject[]> Prefabs = Join(MenuTable.Prefabs, ShopTable.Prefabs,
            LobbyTable.Prefabs, BattleTable.Prefabs, UnitTable.Prefabs, PrototypeTable.Prefabs, ToolTable.Prefabs);

        // Every model's clips by state name ("Model/state" where a model differs).
        public static readonly Dictionary<string, Clip> Clips = Join(UnitTable.Clips, PrototypeTable.Clips);

        static Dictionary<string, T> Join<T>(params Dictionary<string, T>[] parts)
        {
            Dictionary<string, T> all = new Dictionary<string, T>();
            foreach (var pair in parts.SelectMany(p => p))
                all[pair.Key] = pair.Value;
            return all;
        }
    }
}
