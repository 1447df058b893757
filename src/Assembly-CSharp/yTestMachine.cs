/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;


public class yTestMachine : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
    }
}
