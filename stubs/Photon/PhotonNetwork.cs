// Stand-in for Photon PUN 1.x (Exit Games' networking for Unity) and the Photon game server it reaches: a plain server
// in this process that serves this one client. Connecting joins the lobby; a random join finds no room (no other
// client has made one), so the client creates one and is alone in it; PUN's callbacks reach the scene's objects in the
// next frame, as PUN's handler delivers them. In the room each networked object of the client is serialized ten times
// a second and what it writes goes to the room (Sent). A test plays the second player (TestOtherPlayer).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    // Photon's own hashtable of room properties.
    public class Hashtable : Dictionary<object, object>
    {
    }
}

public enum DisconnectCause
{
    ExceptionOnConnect
}

public class RoomOptions
{
    public bool IsVisible;
    public bool IsOpen;
    public int maxPlayers;
    public ExitGames.Client.Photon.Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby;
}

public class TypedLobby
{
}

public class Room
{
    public int playerCount { get; internal set; }
}

public static class PhotonNetwork
{
    static readonly Queue<string> callbacks = new Queue<string>();
    static readonly List<string> networked = new List<string>();
    static bool lobby;
    static Room current;
    static PhotonHandler handler;
    static float nextSerialize;

    // What this client's networked objects wrote to the room, in order.
    public static readonly List<object> Sent = new List<object>();

    public static bool insideLobby
    {
        get { return lobby; }
    }

    // Null while not in a room.
    public static Room room
    {
        get { return current; }
    }

    // Connects and, as PUN does by default, joins the lobby.
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (handler == null)
        {
            handler = new GameObject("PhotonMono").AddComponent<PhotonHandler>();
            Object.DontDestroyOnLoad(handler.gameObject);
        }
        lobby = true;
        callbacks.Enqueue("OnJoinedLobby");
        return true;
    }

    // No other client has made a room here, so there is none to join.
    public static bool JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        callbacks.Enqueue("OnPhotonRandomJoinFailed");
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        current = new Room { playerCount = 1 };
        lobby = false;
        callbacks.Enqueue("OnCreatedRoom");
        callbacks.Enqueue("OnJoinedRoom");
        return true;
    }

    public static bool LeaveLobby()
    {
        lobby = false;
        return true;
    }

    public static void Disconnect()
    {
        lobby = false;
        current = null;
        networked.Clear();
    }

    // A copy of the prefab Resources holds under that name, owned by this client and seen by the room.
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        Object prefab = Resources.Load(prefabName);
        if (prefab == null)
        {
            Debug.LogError("PhotonNetwork.Instantiate: no prefab " + prefabName + " in Resources");
            return null;
        }
        networked.Add(prefabName);
        return Object.Instantiate(prefab, position, rotation) as GameObject;
    }

    // For a test, the room's second player: on its first call it enters the room, with its own copies of the networked
    // objects this client made; each call feeds the values it sent to those copies' OnPhotonSerializeView.
    public static void TestOtherPlayer(params object[] stream)
    {
        if (current.playerCount < 2)
        {
            current.playerCount = 2;
            foreach (string prefabName in networked)
                (Object.Instantiate(Resources.Load(prefabName)) as GameObject).GetComponent<PhotonView>().mine = false;
        }
        foreach (PhotonView view in Object.FindObjectsOfType<PhotonView>().Where(v => !v.isMine))
            view.Serialize(new PhotonStream(false, stream));
    }

    // A frame of PUN's handler: the callbacks that came in, and in a room the serialization of this client's objects.
    internal static void Update()
    {
        while (callbacks.Count > 0)
            SendToScene(callbacks.Dequeue());
        if (current == null || Time.time < nextSerialize)
            return;
        nextSerialize = Time.time + 0.1f;
        foreach (PhotonView view in Object.FindObjectsOfType<PhotonView>().Where(v => v.isMine))
        {
            PhotonStream stream = new PhotonStream(true, null);
            view.Serialize(stream);
            foreach (object value in stream.Values())
            {
                if (!Sent.Contains(value))
                    Debug.Log("PhotonNetwork: " + view.name + " sends " + value);
                Sent.Add(value);
            }
        }
    }

    // Once to each active GameObject that holds a MonoBehaviour, as PUN sends its callbacks.
    static void SendToScene(string methodName)
    {
        HashSet<GameObject> sent = new HashSet<GameObject>();
        foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (mb != null && sent.Add(mb.gameObject))
                mb.gameObject.SendMessage(methodName);
        }
    }
}

// PUN's handler object: runs the client's side of the network each frame.
public class PhotonHandler : MonoBehaviour
{
    void Update()
    {
        PhotonNetwork.Update();
    }
}
