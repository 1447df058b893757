// Stand-in for Photon PUN 1.x (Exit Games' networking for Unity): no Photon server can be reached here, so connecting
// fails at once the way PUN reports it (the message OnFailedToConnectToPhoton to the scene's objects), the client
// never gets into a lobby or a room, and a networked Instantiate is a plain local one.
using System.Collections.Generic;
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
    // Never true here: no connection is ever made.
    public static bool insideLobby
    {
        get { return false; }
    }

    // Null while not in a room, which here is always.
    public static Room room
    {
        get { return null; }
    }

    // There is no Photon cloud to reach: the failure goes to the scene's objects as PUN sends it, and the call fails.
    public static bool ConnectUsingSettings(string gameVersion)
    {
        Debug.LogWarning("PhotonNetwork.ConnectUsingSettings(" + gameVersion + "): no Photon server can be reached");
        SendToScene("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
        return false;
    }

    // Not connected, so there is no room to join: the call fails, as PUN's does when not connected.
    public static bool JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        Debug.LogError("PhotonNetwork.JoinRandomRoom: not connected");
        return false;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        Debug.LogError("PhotonNetwork.CreateRoom(" + roomName + "): not connected");
        return false;
    }

    // Never in a lobby, so there is none to leave.
    public static bool LeaveLobby()
    {
        return false;
    }

    // Never connected, so there is nothing to close.
    public static void Disconnect()
    {
    }

    // A local copy of the prefab Resources holds under that name, as Unity's Instantiate makes it.
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        Object prefab = Resources.Load(prefabName);
        if (prefab == null)
        {
            Debug.LogError("PhotonNetwork.Instantiate: no prefab " + prefabName + " in Resources");
            return null;
        }
        return Object.Instantiate(prefab, position, rotation) as GameObject;
    }

    // Once to each active GameObject that holds a MonoBehaviour, as PUN sends its callbacks.
    static void SendToScene(string methodName, object value)
    {
        HashSet<GameObject> sent = new HashSet<GameObject>();
        foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (mb != null && sent.Add(mb.gameObject))
                mb.gameObject.SendMessage(methodName, value);
        }
    }
}
