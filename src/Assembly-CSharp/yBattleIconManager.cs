/*
 * Keeps a row of unit icons for one player. Icons spawn at the right edge and slide left into
 * slots IconGap apart, and they slide again to close any gaps after removals. AddIcon and
 * InsertIcon append to MyIconlist and queue a slide in Movelist. Update advances every queued
 * slide each frame and enables an icon's collider once it has settled. In challenge mode with auto
 * battle on, Update also spends energy on the first icon and triggers it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs an icon object with the distance it still has to slide left. Update counts this distance
/// down to zero.
/// </summary>
public class BattleIcon
{
    public GameObject obj;
    public float Movedist;
}

public class yBattleIconManager : MonoBehaviour
{
    public List<GameObject> MyIconlist = new List<GameObject>();
    public List<BattleIcon> Movelist = new List<BattleIcon>();

    public PLAYOWNER MyOwner;
    /// <summary>
    /// Spacing between settled icons; Awake widens it to 90 for the local player in challenge mode.
    /// </summary>
    float IconGap = 60f;

    public float StartX;
    public float EndX;

    public UISprite MyBG;
    private yUnitIcon ReserveIcon;

    private yPlayMain mainplay;
    /// <summary>
    /// Finds the scene's yPlayMain on first use and caches it.
    /// </summary>
    private yPlayMain MainPlay
    {
        get
        {
            if (mainplay == null)
            {
                mainplay = FindObjectOfType<yPlayMain>();
            }

            return mainplay;
        }
    }

    void Start()
    {
    }

	void Awake()
	{
        // Icons enter at the right edge and settle from the left edge. For example, a window width
        // of 800 gives StartX 400 and EndX -400.
        StartX = yGameUtil.Instance.WINDOW_WIDTH / 2f;
        EndX = -yGameUtil.Instance.WINDOW_WIDTH / 2f;

        Vector3 pos = transform.localPosition;

        if ( MyOwner == PLAYOWNER.ME ) 
        {
			if (DB.Instance.MyPlayMode == PLAYMODE.BATTLE)
            {
                pos.y = 110f;
            }
            //Challenge인 경우에는 아이콘 포지션                                                                        
            else if ( DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE ) 
            {
                IconGap = 90f;
                pos.y = 150f;

                // UI의 배경 포지션과 높이를 조정해야한다.
                Vector3 bgpos = MyBG.transform.localPosition;
                bgpos.y = -60f;
                MyBG.transform.localPosition = bgpos;
                MyBG.height = 120;
            }
        }

        transform.localPosition = pos;
	}

	void Update()
	{
		int i = 0;
		
		// A manual index is used because finished entries are removed in place. The index advances
		// only when the current entry stays in the list.
		while(i < Movelist.Count)
		{
            Vector3 p = Movelist[i].obj.transform.localPosition;

            // The step is 300 times the game-time delta, so a delta of 0.02 moves an icon 6 units
            // this frame.
            float t = yGametime.Instance.GameTimeDelta * 300;

            if(Movelist[i].Movedist - t >= 0)
            {
                Movelist[i].Movedist -= t;
                p.x -= t;
            }

            else
            {
                // The final step covers only the remaining distance, so the icon stops on its slot
                // instead of overshooting.
                p.x -= Movelist[i].Movedist;
                Movelist[i].Movedist = 0;
            }

            Movelist[i].obj.transform.localPosition = p;

            if(Movelist[i].Movedist == 0)
            {
			   Movelist[i].obj.GetComponent<BoxCollider>().enabled = true;
                Movelist.Remove(Movelist[i]);
            }
            else
            {
				i++;
			}
		}

        // TEST Reserve
        if(MyOwner == PLAYOWNER.ME && DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE)
        {
            // Auto battle reserves the first icon and waits until the energy covers its cost. It
            // then spends the energy, calls AutoBattleAction and clears the reservation, so a
            // later frame picks whatever icon is first by then.
            if (MainPlay.AutoBattle)
            {
                if (ReserveIcon == null)
                {
                    if (MyIconlist.Count > 0)
                        ReserveIcon = MyIconlist[0].GetComponent<yUnitIcon>();
                }

                if (ReserveIcon != null)
                {
                    if (ReserveIcon.MyData != null)
                    {
                        // 코스트가 되었다면?
                        if (MainPlay.PlayerEnergy.ENERGY >= ReserveIcon.MyData.Cost)
                        {
                            // 일단 에너지를 소비
                            if (MainPlay.PlayerEnergy.UseEnergy(ReserveIcon.MyData.Cost))
                            {
                                // 자동 예약이 되어 있다면 유닛을 꺼낼 수 있도록 강제로 콜
                                ReserveIcon.AutoBattleAction();
                                ReserveIcon = null;
                            }
                        }
                    }    
                }
            }   
        }
    }

    public void AddIcon(string iconname, int iconcost, int iconlevel, int id, string grade)
    {
        // Loads the icon prefab from Resources, parents it under this bar at half scale and places
        // it at StartX. Its collider stays off while it slides.
        GameObject obj = GameObject.Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;
        obj.name = iconname;
        obj.transform.parent = this.transform;
        obj.transform.localScale = new Vector3(0.5f, 0.5f, 1f);

        Vector3 pos = Vector3.zero;
        pos.x = StartX;             // y와 z는 이미 0
        obj.transform.localPosition = pos;

        obj.GetComponent<BoxCollider>().enabled = false;
        
        yUnitIcon info = obj.GetComponent<yUnitIcon>();

        // 타이머인 경우는 다르게 표시되어야 함.
        if (iconname == "Timer")
        {
            info.MyIcon.spriteName = "Delaytime_card";

            info.MyLevelLabel.text = iconlevel.ToString();
            info.MyLevelLabel.color = new Color(0.03f, 1f, 0);
            info.MyLevelLabel.pivot = UIWidget.Pivot.Center;
            info.MyLevelLabel.fontSize = 42;
            info.MyLevelLabel.transform.localPosition = new Vector3(68, -66, 0);
            info.MyCostLabel.enabled = false;
			info.MyGrade.enabled = false;
        }
        else
        {
            info.MyIcon.spriteName = iconname + "_icon";
            info.MyLevelLabel.text = "LV " + iconlevel.ToString();			
			info.MyCostLabel.text = iconcost.ToString();
        }
								
		info.MyNameLabel.enabled = false;
		info.MyRankLabel.enabled = false;
											
        info.Number = id;
        MyIconlist.Add(obj);

        BattleIcon battleinfo = new BattleIcon();
        battleinfo.obj = obj;
        // This is the distance from StartX to the new icon's slot. For example, with StartX 400,
        // EndX -400 and a gap of 60, the third icon travels 800 - 120 = 680 and stops at -280.
        battleinfo.Movedist = (StartX - EndX) - ((MyIconlist.Count - 1) * IconGap);

        Movelist.Add(battleinfo);
    }
	
	/// <summary>
	/// Builds an icon from an owned monster, taking the name, sprite and cost from the MonsterData
	/// looked up by code. It stores both data objects on the icon, so auto battle can read the cost
	/// later.
	/// </summary>
	public void InsertIcon(HaveMonster data, int id)
	{
		MonsterData monsterdata = jAssetBundleMng.MngMonsterData.Get(data.MonsterCode);
		
		GameObject obj = GameObject.Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;
        obj.name = monsterdata.MonsterName;
        obj.transform.parent = this.transform;
        obj.transform.localScale = new Vector3(0.75f, 0.75f, 1f);

        Vector3 pos = Vector3.zero;
        pos.x = StartX;
        obj.transform.localPosition = pos;
        obj.GetComponent<BoxCollider>().enabled = false;

        yUnitIcon info = obj.GetComponent<yUnitIcon>();
        
		info.MyMode = yUnitIcon.MODE.BATTLE;
        info.MyIcon.spriteName = monsterdata.MonsterImgName + "_icon";	
		
        info.MyNameLabel.enabled = false;
        info.MyRankLabel.enabled = false;
					
		info.MyCostLabel.text = monsterdata.Cost.ToString();

		info.MyLevelLabel.text = "LV " + data.MonsterLv.ToString();
					
		info.Number = id;
		info.HaveMonsterData = data;
        info.MyData = monsterdata; 				// 방금 받아온 데이터에 몬스터 정보를 담고 있음
        MyIconlist.Add(obj);

        BattleIcon battleinfo = new BattleIcon();
        battleinfo.obj = obj;
        battleinfo.Movedist = (StartX - EndX) - ((MyIconlist.Count - 1) * IconGap);

        Movelist.Add(battleinfo);
	}	


    /// <summary>
    /// Empties the pending slide list so that Repostion can rebuild it.
    /// </summary>
    void ClearMoveList()
    {
        int i = 0;

        while (i < Movelist.Count)
        {
            Movelist.Remove(Movelist[i]);
        }

        Movelist.Clear();
    }

    /// <summary>
    /// Destroys every icon whose Number equals id and drops any null entries. If anything was
    /// removed, the remaining icons are re-slotted.
    /// </summary>
    public void RemoveIcon(int id)
    {
        bool isrepostion = false;

        int i = 0;
        while (i < MyIconlist.Count)
        {
            if (MyIconlist[i] == null)
            {
                MyIconlist.Remove(MyIconlist[i]);
                isrepostion = true;
            }
            else if (id == MyIconlist[i].GetComponent<yUnitIcon>().Number)
            {
                GameObject.DestroyImmediate(MyIconlist[i]);
                MyIconlist.Remove(MyIconlist[i]);
                isrepostion = true;
            }
            else
            {
                i++;
            }
        }

        if (isrepostion)
        {
            Repostion();
        }
    }

    // 리포지션
    void Repostion()
    {
        // Clearing first means no icon is left with two pending moves.
        ClearMoveList();

        for (int i = 0; i < MyIconlist.Count; i++)
        {
            Vector3 pos = MyIconlist[i].transform.localPosition;
            // For example, after the first of three settled icons is removed with a gap of 60, the
            // icon at EndX + 120 becomes index 1 and is queued to move 60.
            float targetdist = EndX + (i * IconGap);

            if (pos.x != targetdist)
            {
                BattleIcon info = new BattleIcon();
                info.obj = MyIconlist[i];
                info.Movedist = Mathf.Abs(targetdist - pos.x);
                Movelist.Add(info);
            }
        }
    }

    /// <summary>
    /// Turns off clicks on every icon; Resume turns them back on.
    /// </summary>
    public void Pause()
    {
        for (int i = 0; i < MyIconlist.Count; i++)
        {
            MyIconlist[i].GetComponent<BoxCollider>().enabled = false;
        }
    }

    public void Resume()
    {
        for (int i = 0; i < MyIconlist.Count; i++)
        {
            MyIconlist[i].GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Passes the same cooldown t to every icon through SetCooltime.
    /// </summary>
    public void StartCooltime(float t)
    {
        for (int i = 0; i < MyIconlist.Count; i++)
        {
            MyIconlist[i].GetComponent<yUnitIcon>().SetCooltime(t);
        }
    }
}
