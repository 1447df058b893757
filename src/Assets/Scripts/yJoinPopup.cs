using UnityEngine;

public class yJoinPopup : MonoBehaviour {

    private MyDelegate ReFunc = null;

    public UIInput ID;
    public UIInput PW;
    public UIInput RW;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(MyDelegate Re)
    {
        ReFunc = Re;
    }

    void OnAccept()
    {
        if( ID.value == string.Empty )
        {
            Debug.Log("Blank ID");
        }
        else if( PW.value == string.Empty )
        {
            Debug.Log("Blank PW");
        }
        else if( RW.value != PW.value )
        {
            Debug.Log("Not Match PW and RW");
        }
        else
        {
            Debug.Log("Success");
            PlayerPrefs.SetString("GateKeeper_User_ID", ID.value);
            PlayerPrefs.SetString("GateKeeper_User_PW", PW.value);

            if( ReFunc != null )
                ReFunc();

            Destroy(gameObject);
        }
    }

}
