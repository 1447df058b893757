/*
 * Fades the child mesh's material alpha toward a target at one unit per second, with fAlphaTrans
 * holding the remaining signed change; when nothing remains, Update starts a fade back to full
 * opacity.
 */
using UnityEngine;

public class yObstacle : MonoBehaviour {

	public MeshRenderer MyRenderer;

	private float fAlphaTrans;

	// Use this for initialization
	void Start () {

		MyRenderer = GetComponentInChildren<MeshRenderer>();

	}
	
	// Update is called once per frame
	void Update () {

		//Invisiable, trans, visible
		if(fAlphaTrans != 0)
		{

			float fDelta = Time.deltaTime;
			Color col = MyRenderer.material.color;

			if(fAlphaTrans < 0)
			{
				if(fAlphaTrans + fDelta < 0)
				{
					fAlphaTrans += fDelta;
					col.a -= fDelta;
				}
				else
				{
					// Adds only the leftover so alpha lands on the target, e.g. -0.01 left with a
					// 0.02 delta subtracts 0.01.
					col.a += fAlphaTrans;
					fAlphaTrans = 0;
				}

				MyRenderer.material.color = col;
			}
			else
			{
				if(fAlphaTrans - fDelta > 0)
				{
					fAlphaTrans -= fDelta;
					col.a += fDelta;
				}
				else
				{
					col.a += fAlphaTrans;
					fAlphaTrans = 0;
				}
				
				MyRenderer.material.color = col;

			}

		}
		else
		{
			OnStartInvisible(1.0f);
		}
	
	}

	public void OnStartInvisible(float fTarget)
	{
		fAlphaTrans = fTarget - MyRenderer.material.color.a;
	}
}
