/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class ySkillTest : MonoBehaviour
{

	void Start ()
	{
    }

    void Update()
    {
	}
}
