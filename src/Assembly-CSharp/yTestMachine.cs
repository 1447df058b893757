using UnityEngine;


public class yTestMachine : MonoBehaviour
{
    public yTestMachine()
    {
    }
	
	void Start()
	{
	}

	void Update()
	{
    }
}
