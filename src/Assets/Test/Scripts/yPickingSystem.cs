/*
 * Turns mouse input into player commands and pick results. While the button is held, each frame
 * first checks a UI-camera ray against NotPickMask and then a world ray: ground hits set the
 * player's destination, and releasing over an AttackTarget sets the player's target. These actions
 * run only in DESABLE mode, or in AUTOACTIVE mode with the stick inactive. GetPickPosition is the
 * polling form used by the hero: it reports an enemy under the cursor, or pops up the virtual
 * joystick at the cursor when nothing pickable is hit.
 */
using UnityEngine;

public class yPickingSystem : MonoBehaviour {


    public JOYSTICKSTATE Joysticstate;
    public yJoystickball MyJoystick;

    public LayerMask AttackTarget;
    public Camera UICamera;
    public LayerMask UILayer;

    public Camera PickCamera;
    public LayerMask mask;
    public LayerMask NotPickMask;
    public yPlayerCtrl MyPlayer;


    void Start()
    {
        
    }
    void Awake()
    {
        MyPlayer = FindObjectOfType<yPlayerCtrl>();
        MyJoystick = FindObjectOfType<yJoystickball>();
    }
    void Update()
    {
        RaycastHit hit;
        Ray ray = UICamera.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButton(0))
        {

            // An overlay under the cursor in NotPickMask consumes the click for this frame.
            if (Joysticstate == JOYSTICKSTATE.AUTOACTIVE && !MyJoystick.GetActive())
            {
                if (Physics.Raycast(ray, out hit, 1000, NotPickMask))
                {
                    return;
                }
            }
            else if (Joysticstate == JOYSTICKSTATE.DESABLE)
            {
                if (Physics.Raycast(ray, out hit, 1000, NotPickMask))
                {
                    return;
                }
            }
        }


        // This ray is reused on release below, so the target check uses the world camera.
        ray = PickCamera.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButton(0))
        {

            if (Joysticstate == JOYSTICKSTATE.AUTOACTIVE && MyJoystick.GetActive() == false)
            {
                if (Physics.Raycast(ray, out hit, 1000, NotPickMask))
                {
                    return;
                }
                else if (Physics.Raycast(ray, out hit, 1000, mask))
                {
                    if (MyPlayer != null)
                    {
                        MyPlayer.SetDestination(hit.point);
                    }
                }
            }
            else if (Joysticstate == JOYSTICKSTATE.DESABLE)
            {
                if (Physics.Raycast(ray, out hit, 1000, NotPickMask))
                {
                    return;
                }
                else if (Physics.Raycast(ray, out hit, 1000, mask))
                {
                    if (MyPlayer != null)
                    {
                        MyPlayer.SetDestination(hit.point);
                    }
                }
            }
        }

        // Target selection fires only on the release frame.
        if (MyPlayer != null && Input.GetMouseButtonUp(0))
        {

            if (Joysticstate == JOYSTICKSTATE.AUTOACTIVE && MyJoystick.GetActive() == false)
            {
                if (Physics.Raycast(ray, out hit, 1000, AttackTarget))
                {
                    MyPlayer.SetTarget(hit.transform.gameObject);
                   
                }

            }
            else if (Joysticstate == JOYSTICKSTATE.DESABLE)
            {
                if (Physics.Raycast(ray, out hit, 1000, AttackTarget))
                {
                    MyPlayer.SetTarget(hit.transform.gameObject);
                    
                }
            }
        }
    }
    public PICKDATA GetPickPosition()
    {

        PICKDATA pick = new PICKDATA();
        // The pick defaults to 0 with no target; vPos keeps its default unless an enemy is hit.
        pick.PickType = 0;

        pick.Target = null;
        if (CheckUILayer())
        {
            pick.PickType = 0;

            return pick;
        }

        Ray ray = PickCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        // NotPickMask is tested first, so blockers take precedence over enemies behind them.
        if (Physics.Raycast(ray, out hit, 1000, NotPickMask))
        {
            pick.PickType = 0;
        }
        else if (Physics.Raycast(ray, out hit, 1000, AttackTarget))
        {
            pick.PickType = 2;
            pick.vPos = hit.point;
            pick.Target = hit.transform.gameObject;
        }
        else
        {
            // Empty ground opens the virtual joystick at the cursor, only if it is not already
            // open, and still returns type 0.
            if (MyJoystick.MyManager.GetActive() == false)
            {
                MyJoystick.MyManager.OnActive();
                MyJoystick.MyManager.OnPosition(Input.mousePosition);
            }
        }

        return pick;
    }

    /// <summary>
    /// Returns true when the UI camera's ray at the cursor hits anything in UILayer within 1000
    /// units.
    /// </summary>
    bool CheckUILayer()
    {

        Ray ray = UICamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, UILayer))
        {
            return true;
        }
        return false;
    }
}
