// Stand-in for Photon PUN 1.x (Exit Games' networking for Unity): the view a networked object carries and the stream
// its OnPhotonSerializeView writes and reads. A view is this client's own unless it is the second player's copy that a
// test made (PhotonNetwork.TestOtherPlayer); a stream is only a queue of the values put into it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    internal bool mine = true;

    public bool isMine
    {
        get { return mine; }
    }

    // Calls OnPhotonSerializeView on the object's components, as PUN calls those the view observes.
    internal void Serialize(PhotonStream stream)
    {
        foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToArray())
        {
            MethodInfo m = mb.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(mb, new object[] { stream, new PhotonMessageInfo() });
        }
    }
}

public class PhotonStream
{
    readonly bool write;
    readonly Queue<object> values = new Queue<object>();

    public PhotonStream(bool write, object[] incomingData)
    {
        this.write = write;
        if (incomingData != null)
        {
            foreach (object o in incomingData)
                values.Enqueue(o);
        }
    }

    public bool isWriting
    {
        get { return write; }
    }

    public bool isReading
    {
        get { return !write; }
    }

    public void SendNext(object obj)
    {
        values.Enqueue(obj);
    }

    public object ReceiveNext()
    {
        return values.Count > 0 ? values.Dequeue() : null;
    }

    internal object[] Values()
    {
        return values.ToArray();
    }
}

public struct PhotonMessageInfo
{
}
