/*
 * Plays a reward reveal with two labels. OnEnable records each label's resting position, raises
 * both labels by TotalDistance and hides them. Update then steps through a state machine: it waits
 * 2 s, drops the type label back to its resting position while shrinking it from MaxScale to 1,
 * waits 1 s, and does the same for the reward label. OnDisable returns both labels to their
 * recorded positions.
 */
using UnityEngine;

public class TestReward : MonoBehaviour
{
    public float TotalDistance = 15.0f;
    public float MaxScale = 2.0f;

    /// <summary>
    /// Phase index from 0 to 4. Step 4 matches no branch in Update, so the animation stops there.
    /// </summary>
    private int MyStep = 0;
    private float CurrentTime = 0;
    private float MyDistance = 0;
    public UILabel LabelRewardType;
    public UILabel LabelReward;
    public float OrgSpeedAccel = 200.0f;
    float SpeedAccel = 200.0f;
    /// <summary>
    /// Resting positions recorded in OnEnable. They are the landing points of the drops and the
    /// positions restored by OnDisable.
    /// </summary>
    Vector3[] TargetPosition = new Vector3[] { Vector3.zero, Vector3.zero };
    float Speed = 10;
    public float OrgSpeed = 10;

    public AudioClip DropText;

    // Use this for initialization
    void Start()
    {

    }


    void OnEnable()
    {
        MyStep = 0;
        CurrentTime = 0;

        Speed = OrgSpeed;
        SpeedAccel = OrgSpeedAccel;

        Vector3[] TempPos = new Vector3[2];
        // The positions are recorded before the labels are raised, so each drop of exactly
        // TotalDistance ends where it started.
        TempPos[0] = TargetPosition[0] = LabelRewardType.transform.localPosition;
        TempPos[1] = TargetPosition[1] = LabelReward.transform.localPosition;

        TempPos[0].y += TotalDistance;
        TempPos[1].y += TotalDistance;

        LabelRewardType.transform.localPosition = TempPos[0];
        LabelReward.transform.localPosition = TempPos[1];
        // Each label stays hidden until its own drop step shows it.
        LabelRewardType.gameObject.SetActive(false);
        LabelReward.gameObject.SetActive(false);

    }

    // a drop cut short puts the labels back in place, so the next OnEnable raises them from there
    void OnDisable()
    {
        LabelRewardType.transform.localPosition = TargetPosition[0];
        LabelReward.transform.localPosition = TargetPosition[1];
    }

    // Update is called once per frame
    void Update()
    {
        if (MyStep == 0)
        {
            CurrentTime += Time.deltaTime;

            // After the 2 s delay, the drop state is reset and the type label appears at MaxScale.
            if (CurrentTime >= 2.0f)
            {
                MyStep++;
                CurrentTime = 0;

                Speed = OrgSpeed;
                SpeedAccel = OrgSpeedAccel;
                MyDistance = TotalDistance;
                Vector3 TempScale = LabelRewardType.transform.localScale;
                LabelRewardType.gameObject.SetActive(true);
                TempScale.x = TempScale.y = TempScale.z = MaxScale;
                LabelRewardType.transform.localScale = TempScale;

            }
        }
        else if (MyStep == 1)
        {
            Vector3 TempScale = LabelRewardType.transform.localScale;

            if (MyDistance > 0)
            {
                float Value = 0;
                // Scale shrinks in proportion to the distance still to fall. With TotalDistance 15
                // and MaxScale 2, a remaining distance of 7.5 gives 1 + 0.5 × 1 = 1.5.
                TempScale.z = Value = 1 + (MyDistance / TotalDistance) * (MaxScale - 1);
                TempScale.y = Value;
                TempScale.x = Value;
            }
            else
            {
                float Value = 0;
                TempScale.z = Value = 1;
                TempScale.y = Value;
                TempScale.x = Value;
            }

            Vector3 TempPos = LabelRewardType.transform.localPosition;

            // The move uses the speed from before this frame's acceleration. With Speed 10,
            // OrgSpeedAccel 200 and a frame of 0.1 s, the label moves 1 and Speed becomes 30.
            float Dis = Time.deltaTime * Speed;
            Speed += SpeedAccel * Time.deltaTime;

            // When the step would overshoot, the label moves only the remaining distance, so it
            // lands exactly at rest. It is then set to scale 1, the step advances, and the drop
            // sound plays once.
            if ((MyDistance - Dis) > 0)
            {
                TempPos.y -= Dis;
                MyDistance -= Dis;
            }
            else
            {
                TempPos.y -= MyDistance;
                MyDistance = 0;
                TempScale.x = TempScale.y = TempScale.z = 1;
                MyStep++;
                SOUND.Instance.OneShotSound(DropText, 1f);
            }

            LabelRewardType.transform.localScale = TempScale;
            LabelRewardType.transform.localPosition = TempPos;
        }
        else if (MyStep == 2)
        {
            CurrentTime += Time.deltaTime;

            // A 1 s pause follows before the reward label gets the same treatment.
            if (CurrentTime >= 1.0f)
            {
                MyStep++;
                CurrentTime = 0;

                Speed = OrgSpeed;
                SpeedAccel = OrgSpeedAccel;
                MyDistance = TotalDistance;
                Vector3 TempScale = LabelReward.transform.localScale;
                LabelReward.gameObject.SetActive(true);
                TempScale.x = TempScale.y = TempScale.z = MaxScale;

                LabelReward.transform.localScale = TempScale;
            }
        }
        else if (MyStep == 3)
        {
            // Repeats the step 1 drop for the reward label.
            Vector3 TempScale = LabelReward.transform.localScale;

            if (MyDistance > 0)
            {
                float Value = 0;
                TempScale.z = Value = 1 + (MyDistance / TotalDistance) * (MaxScale - 1);
                TempScale.y = Value;
                TempScale.x = Value;
            }
            else
            {
                float Value = 0;
                TempScale.z = Value = 1;
                TempScale.y = Value;
                TempScale.x = Value;
            }

            Vector3 TempPos = LabelReward.transform.localPosition;

            float Dis = Time.deltaTime * Speed;
            Speed += SpeedAccel * Time.deltaTime;

            if ((MyDistance - Dis) > 0)
            {
                TempPos.y -= Dis;
                MyDistance -= Dis;
            }
            else
            {
                TempPos.y -= MyDistance;
                MyDistance = 0;
                TempScale.x = TempScale.y = TempScale.z = 1;
                // Advancing to step 4 ends the animation until the next OnEnable.
                MyStep++;
                SOUND.Instance.OneShotSound(DropText, 1f);
            }

            LabelReward.transform.localScale = TempScale;
            LabelReward.transform.localPosition = TempPos;
        }
    }
}
