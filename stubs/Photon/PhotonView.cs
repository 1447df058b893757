// Stand-in for Photon PUN 1.x (Exit Games' networking for Unity): the view a networked object carries and the stream
// its OnPhotonSerializeView writes and reads. There is no other client here, so every view is the local player's and
// no stream is ever sent; a stream is only a queue of the values put into it.
using System.Collections.Generic;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    public bool isMine
    {
        get { return true; }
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
}

public struct PhotonMessageInfo
{
}
