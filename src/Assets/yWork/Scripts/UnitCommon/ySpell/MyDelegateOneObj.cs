// A call about one object: a target entering or leaving a range.
public delegate void MyDelegateOneObj(UnityEngine.GameObject obj);
