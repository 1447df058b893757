using UnityEngine;

public class yObjectMoveUpDown : MonoBehaviour {

    public Transform MyTransform;

    private float MoveDir = 1.0F;
    public float Speed = 1.0f;
    public float MaxDist = 1.0f;

    private bool bPlay = false;
    private float MoveDist;
    public Vector3 MoveVector;

    // Use this for initialization
    void Start()
    {
        OnStart();
    }

    // Update is called once per frame
    void Update()
    {
        if( bPlay == true )
        {
            float MoveValue = Time.deltaTime * Speed;

            // MoveDist counts down what is left of the current leg; a step that would reach zero
            // ends the leg there instead of overshooting.
            if( MoveDist - MoveValue > 0.0f )
            {
                MoveDist -= MoveValue;
            }
            else
            {
                MoveValue = -MoveDist; // the rest of the way: the sign keeps it in the direction before the turn below
                MoveDist = MaxDist;

                MoveDir *= -1.0f;
            }


            // World space, so MoveVector is not rotated with the object; each leg travels MaxDist
            // times its length.
            MyTransform.Translate(MoveVector * MoveValue * MoveDir, Space.World);
        }

    }
    void OnStart()
    {
        bPlay = true;
        MoveDist = MaxDist;
    }
}
