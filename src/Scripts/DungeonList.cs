/*
 * Builds the scrolling list of dungeon floors, ending at the user's challenge floor, from at most
 * six DungeonItem rows. Once that floor is 7 or higher, it recycles the same six rows as the drag
 * content moves, refilling each with another floor. A floor number is its dungeon code minus
 * 9000000, and each row's height comes from its first wave deck's wave count. EndlessScrollList,
 * with the indexes FirstNum, SecondNum and LastNum, works as a six-slot ring of rows ordered top
 * to bottom. LastYpos is the drag position that triggers the next move, and Update checks it every
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DungeonList : MonoBehaviour
{
    public UITable DungeonListTable;
    public UserInfo User;
    public yWaveSettingMenu WaveManager;
    public GameObject PopupSearchRewardObj;

    //Endless Scroll ----------------
    public int FirstNum = 0;
    /// <summary>
    /// SecondNum, with FirstNum for the top row and LastNum for the bottom row, indexes
    /// EndlessScrollList; all three wrap between 0 and 5.
    /// </summary>
    public int SecondNum = 1;
    public int LastNum = 5;
    /// <summary>
    /// The drag y at or below which the bottom row is recycled to the top.
    /// </summary>
    public float LastYpos;
    /// <summary>
    /// Set by the first downward recycle; upward recycling waits for it.
    /// </summary>
    public bool IsAbleUpScroll;
    public int ChanllengeDungeonCode;
    public int StartDungeonCode = 9000001;
    public List<GameObject> EndlessScrollList = new List<GameObject>();
    /// <summary>
    /// Code of the floor in the top row; the six rows cover this code and the five after it.
    /// </summary>
    public int DownScrollDungeonCode;
    public int UpScrollDungeonCode;
    //-------------------------------

    public GameObject DungeonContentsToDragObj;

    public UILabel LabelSoulStoneCnt;
    public GameObject PopupNoSoulStoneObj;

    // Use this for initialization
    void Start()
    {
        User = DB.Instance.USER;
        CreateDungeonList();

        LabelSoulStoneCnt.text = User.UserHaveProperty.UserActionKey.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, since recycling depends on the current drag position.
        DungeonEndlessScroll(); //Endless Scroll

        // The flag is set elsewhere and cleared here once the label shows the new key count.
        if (User.IsShowActionKeyIncrease)
        {
            LabelSoulStoneCnt.text = User.UserHaveProperty.UserActionKey.ToString();
            Debug.Log("Key Text Update Time = " + System.DateTime.Now);
            User.IsShowActionKeyIncrease = false;
        }
    }

    public void CreateDungeonList()
    {
        ChanllengeDungeonCode = User.UserChallengeDungeonCode;
        int CreateCode = 0;

        // The list ends at the challenge floor and starts up to five floors before it: code
        // 9000010 starts at 9000005, while any code below 9000006 starts at floor 1.
        if (User.UserChallengeDungeonCode >= 9000006)
        {
            CreateCode = User.UserChallengeDungeonCode - 5;
        }
        else
        {
            CreateCode = 9000001;
        }
        // The list's own y is computed from the floor heights before any row exists.
        this.gameObject.transform.localPosition = new Vector3(0, DungeonListIntroPostion(), 0);

        // The row count is the challenge floor number capped at six: 9000003 gives 3 rows and
        // 9000010 gives 6.
        int CreateAmount = (User.UserChallengeDungeonCode - 9000000);
        if (CreateAmount >= 6)
            CreateAmount = 6;

        for (int i = 0; i < CreateAmount; i++)
        {

            GameObject go = (GameObject)Instantiate(Resources.Load("UI/DungeonItem"));
            DungeonItem scri = go.GetComponent<DungeonItem>();
            go.transform.parent = DungeonListTable.transform;
            go.transform.localScale = Vector3.one;
            go.name = "DungeonItem" + i;

            int WaveListCount = jAssetBundleMng.MngDungeonWaveData.Get(CreateCode).DungeonWaveDeckList.WaveDeckAll[0].WaveList.Count;
            scri.DungeonInfo = jAssetBundleMng.MngDungeonWaveData.Get(CreateCode);
            scri.DungeonCode = CreateCode;
            scri.LabelDungeonNum.text = "Dungeon " + (CreateCode - 9000000).ToString() + " floor";
            // IsFirst marks only the first row created; IsChallenge and IsLast mark only the row
            // with the challenge code.
            if (i == 0)
                scri.IsFirst = true;

            if (CreateCode == User.UserChallengeDungeonCode)
            {
                scri.IsChallenge = true;
                scri.IsLast = true;
                scri.LabelBtnStart.text = "도전";
            }
            else
            {
                scri.LabelBtnStart.text = "수색";
            }
            scri.WaveManager = WaveManager;
            scri.PopupSearchRewardObj = PopupSearchRewardObj;

            scri.LabelSoulStoneCnt = LabelSoulStoneCnt;
            scri.PopupNoSoulStoneObj = PopupNoSoulStoneObj;


            // Add counts 160-unit steps above the base height of 400. There are none up to 10
            // waves, then one more per five waves, rounded up: 11 to 15 waves give 1 (560) and 16
            // to 20 give 2 (720).
            int Add = 0;
            if (WaveListCount > 10)
            {
                Add = (WaveListCount / 5) - 1;
                if (WaveListCount % 5 == 0)
                    Add--;
            }

            scri.BackIMG.height = 400 + (160 * Add);
            scri.ySize = 400 + (160 * Add);
            Vector3 Size = scri.Box.size;
            Size.y = 400 + (160 * Add);
            scri.Box.size = Size;

            // The collider center drops by half the added height, so its top edge stays at y 50
            // while it grows downward; the button moves the full step to stay at the bottom.
            Vector3 Center = scri.Box.center;
            Center.y = -150 - (80 * Add);
            scri.Box.center = Center;

            scri.BtnStartObj.transform.localPosition = new Vector3(0, -300 - (160 * Add), 0);
            // This runs only after DungeonInfo is set, because the icons are read from it.
            scri.CreateDungeonMonsterList();

            // List index follows creation order, so the lowest floor comes first.
            EndlessScrollList.Add(go);
            CreateCode++;
        }
        DungeonListTable.Reposition();

        // DownScrollDungeonCode starts at the first row's floor, and UpScrollDungeonCode starts at
        // the challenge floor.
        DownScrollDungeonCode = EndlessScrollList[0].GetComponent<DungeonItem>().DungeonCode;
        UpScrollDungeonCode = EndlessScrollList[CreateAmount - 1].GetComponent<DungeonItem>().DungeonCode;

        // LastYpos starts at minus the height of the last two rows, e.g. -800 for two 10-wave
        // floors; with a single row it stays 0.
        if (CreateAmount - 2 >= 0)
            LastYpos = -(EndlessScrollList[CreateAmount - 2].GetComponent<DungeonItem>().ySize + EndlessScrollList[CreateAmount - 1].GetComponent<DungeonItem>().ySize);
    }

    public float DungeonListIntroPostion()
    {
        // Starting at -76, each floor's height is subtracted from the challenge floor down to
        // floor 1, stopping at -1169. Two 10-wave floors give -876, while a third would pass the
        // limit and gives -1169.
        float Ypos = -76;
        for (int i = User.UserChallengeDungeonCode; i > 9000000; i--)
        {
            int WaveListCount = jAssetBundleMng.MngDungeonWaveData.Get(i).DungeonWaveDeckList.WaveDeckAll[0].WaveList.Count;
            int Add = 0;
            if (WaveListCount > 10)
            {
                Add = (WaveListCount / 5) - 1;
                if (WaveListCount % 5 == 0)
                    Add--;
            }

            Ypos -= 400 + (160 * (Add));
            if (Ypos <= -1169)
                return -1169;
        }
        return Ypos;
    }


    public void DungeonEndlessScroll()
    {
        // Up to floor 6 every floor already has its own row. From floor 7 on exactly six rows
        // exist, which the 0-to-5 wrap of the indexes relies on.
        if ((User.UserChallengeDungeonCode - 9000000) < 7) // 도전중인 던전의 층수가 7보다 크거나 같았을 때 부터 Scroll동작
            return;

        // Dragging down to LastYpos moves the bottom row to the top and refills it with the floor
        // before the current top one.
        if (DungeonContentsToDragObj.transform.localPosition.y <= LastYpos)
        {
            // This stops once floor 1 is already the top row.
            if (DownScrollDungeonCode <= 9000001)
                return;

            DungeonItem scri = EndlessScrollList[LastNum].GetComponent<DungeonItem>();

            int ChangeDungeonCode = DownScrollDungeonCode - 1;
            DownScrollDungeonCode--;
            Debug.Log(">>>>Down Scroll Dungeon Code" + ChangeDungeonCode);

            scri.DungeonInfo = jAssetBundleMng.MngDungeonWaveData.Get(ChangeDungeonCode);
            scri.DungeonCode = ChangeDungeonCode;
            scri.LabelDungeonNum.text = "Dungeon " + (ChangeDungeonCode - 9000000).ToString() + " floor";

            // Both branches set IsChallenge and IsLast, because the recycled row may have been the
            // challenge row.
            if (ChangeDungeonCode == User.UserChallengeDungeonCode)
            {
                scri.IsChallenge = true;
                scri.IsLast = true;
                scri.LabelBtnStart.text = "도전";
            }
            else
            {
                scri.IsChallenge = false;
                scri.IsLast = false;
                scri.LabelBtnStart.text = "수색";
            }

            // This uses the same height rule as CreateDungeonList.
            int WaveListCount = scri.DungeonInfo.DungeonWaveDeckList.WaveDeckAll[0].WaveList.Count;
            int Add = 0;
            if (WaveListCount > 10)
            {
                Add = (WaveListCount / 5) - 1;
                if (WaveListCount % 5 == 0)
                    Add--;
            }

            scri.BackIMG.height = 400 + (160 * Add);
            scri.ySize = 400 + (160 * Add);
            Vector3 Size = scri.Box.size;
            Size.y = 400 + (160 * Add);
            scri.Box.size = Size;

            Vector3 Center = scri.Box.center;
            Center.y = -150 - (80 * Add);
            scri.Box.center = Center;

            scri.BtnStartObj.transform.localPosition = new Vector3(0, -300 - (160 * Add), 0);

            // Old icons are destroyed and then detached, so the grid holds only the icons
            // CreateDungeonMonsterList adds next.
            for (int i = 0; i < scri.DungeonListGrid.transform.childCount; i++)
                NGUITools.Destroy(scri.DungeonListGrid.transform.GetChild(i).gameObject);

            scri.DungeonListGrid.transform.DetachChildren();
            scri.CreateDungeonMonsterList();

            // The recycled row is placed its own height above the old top row.
            EndlessScrollList[LastNum].transform.localPosition = new Vector3(0, EndlessScrollList[FirstNum].transform.localPosition.y + EndlessScrollList[LastNum].GetComponent<DungeonItem>().ySize, 0);
            FirstNum = LastNum;

            // LastNum steps back one slot, wrapping from 0 to 5, and SecondNum becomes the slot
            // after the new top.
            if (LastNum == 0)
                LastNum = 5;
            else
                LastNum--;

            if (FirstNum == 5)
                SecondNum = 0;
            else
                SecondNum = FirstNum + 1;

            // The threshold moves down by the new bottom row's height, so the next recycle needs a
            // further drag of that size.
            LastYpos -= EndlessScrollList[LastNum].GetComponent<DungeonItem>().ySize;
            IsAbleUpScroll = true;

        }

        // Dragging back above LastYpos plus the second row's height moves the top row to the
        // bottom, but only once a downward recycle has happened.
        if (DungeonContentsToDragObj.transform.localPosition.y > LastYpos + EndlessScrollList[SecondNum].GetComponent<DungeonItem>().ySize && IsAbleUpScroll)
        {
            // This stops once the rows again end at the challenge floor, as they did at start.
            if (DownScrollDungeonCode >= User.UserChallengeDungeonCode - 5)
                return;

            DungeonItem scri = EndlessScrollList[FirstNum].GetComponent<DungeonItem>();

            // The rows cover DownScrollDungeonCode to +5, so +6 is the floor after the current
            // bottom one: a top of 9000003 gives a new bottom of 9000009 and a top of 9000004.
            int ChangeDungeonCode = DownScrollDungeonCode + 6;
            DownScrollDungeonCode++;
            Debug.Log(">>>>Up Scroll Dungeon Code" + ChangeDungeonCode);

            scri.DungeonInfo = jAssetBundleMng.MngDungeonWaveData.Get(ChangeDungeonCode);
            scri.DungeonCode = ChangeDungeonCode;
            scri.LabelDungeonNum.text = "Dungeon " + (ChangeDungeonCode - 9000000).ToString() + " floor";

            if (ChangeDungeonCode == User.UserChallengeDungeonCode)
            {
                scri.IsChallenge = true;
                scri.IsLast = true;
                scri.LabelBtnStart.text = "도전";
            }
            else
            {
                scri.IsChallenge = false;
                scri.IsLast = false;
                scri.LabelBtnStart.text = "수색";
            }

            int WaveListCount = scri.DungeonInfo.DungeonWaveDeckList.WaveDeckAll[0].WaveList.Count;
            int Add = 0;
            if (WaveListCount > 10)
            {
                Add = (WaveListCount / 5) - 1;
                if (WaveListCount % 5 == 0)
                    Add--;
            }

            scri.BackIMG.height = 400 + (160 * Add);
            scri.ySize = 400 + (160 * Add);
            Vector3 Size = scri.Box.size;
            Size.y = 400 + (160 * Add);
            scri.Box.size = Size;

            Vector3 Center = scri.Box.center;
            Center.y = -150 - (80*Add);
            scri.Box.center = Center;

            scri.BtnStartObj.transform.localPosition = new Vector3(0, -300 - (160 * Add), 0);
            for (int i = 0; i < scri.DungeonListGrid.transform.childCount; i++)
                NGUITools.Destroy(scri.DungeonListGrid.transform.GetChild(i).gameObject);

            scri.DungeonListGrid.transform.DetachChildren();
            scri.CreateDungeonMonsterList();

            // The second row's height is read before the indexes move, since SecondNum changes
            // below.
            float secondYSize = EndlessScrollList[SecondNum].GetComponent<DungeonItem>().ySize;
            // The recycled row is placed its own height below the old bottom row.
            EndlessScrollList[FirstNum].transform.localPosition = new Vector3(0, EndlessScrollList[LastNum].transform.localPosition.y - EndlessScrollList[FirstNum].GetComponent<DungeonItem>().ySize, 0);
            LastNum = FirstNum;

            // FirstNum steps forward one slot, wrapping from 5 to 0.
            if (FirstNum == 5)
                FirstNum = 0;
            else
                FirstNum++;

            if (FirstNum == 5)
                SecondNum = 0;
            else
                SecondNum = FirstNum + 1;

            // The threshold rises by the height of the row that was second, undoing one downward
            // step.
            LastYpos += secondYSize;
        }
    }
}
