/*
 * Forwards a click on this open button to OpenRewardBox on the linked reward box icon.
 */
using UnityEngine;

public class RewardBoxOpen : MonoBehaviour
{
    public GameObject MyRewardBoxObj;
    public UISprite SpriteRewardOpenBtn;
    void Start()
    {
    }

    void Update()
    {

    }
    public void OnClick()
    {
        MyRewardBoxObj.GetComponent<RewardBoxIcon>().OpenRewardBox();
    }
}
