using UnityEngine;

// The loading overlay shown while the server works or a scene loads. It registers itself as the user's.
public class LoadingContents : MonoBehaviour
{
    public GameObject LoadingObj;

    void Awake()
    {
        DB.Instance.USER.LoadContentsObj = gameObject;
        LoadingObj.SetActive(false);
    }

    public void OnLoading()
    {
        LoadingObj.SetActive(true);
    }

    public void OffLoading()
    {
        LoadingObj.SetActive(false);
    }
}
