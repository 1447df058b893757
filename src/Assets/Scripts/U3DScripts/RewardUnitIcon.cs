/*
 * Holds sprite and label references only; Start and Update do nothing.
 */
using UnityEngine;

public class RewardUnitIcon : MonoBehaviour
{

    public UISprite MyIcon;
    public UISprite MyGrade;
    public UILabel MyCostLabel;
    public UILabel MyNameLabel;

    void Start()
    {

    }

    void Update()
    {

    }
}
