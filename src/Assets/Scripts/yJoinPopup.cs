/*
 * Runs the sign-up popup. On accept it checks that the ID and password are filled and that the
 * repeat matches the password. It then stores the ID and a salted PBKDF2 hash of the password in
 * PlayerPrefs, runs the callback given to Init, and destroys the popup.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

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
            byte[] salt = RandomNumberGenerator.GetBytes(16);
            // Stored as base64 salt, a colon, then a base64 32-byte PBKDF2-SHA256 hash with 100000
            // iterations; checking a password later must split on the colon and repeat these exact
            // settings.
            PlayerPrefs.SetString("GateKeeper_User_PW", Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(PW.value, salt, 100000, HashAlgorithmName.SHA256, 32)));

            if( ReFunc != null )
                ReFunc();

            Destroy(gameObject);
        }
    }

}
