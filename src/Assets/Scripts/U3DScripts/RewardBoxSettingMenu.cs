/*
 * Builds four reward box icons under RewardBoxGridObj when the menu starts: Normal, Rare, Unique
 * and Artifact. Each icon takes its count from the matching field of the user's
 * UserHaveRewardBoxCnt. Every icon gets the same popup, wave menu, grid and inventory references.
 * It is also linked both ways with the open button at the same index of RewardBoxBtn, so a click
 * on that button reaches that icon. A count above zero picks a different button sprite and box
 * model than a count of zero, and the grid is then sorted by object name and laid out again.
 */
using UnityEngine;
public class RewardBoxSettingMenu : MonoBehaviour
{

    public UserInfo User;
    public GameObject RewardBoxGridObj;
    public GameObject PopupGetRewardBoxObj;
    public yWaveSettingMenu waveMenuObj;
    public InventorySettingMenu InventoryMenu;
    /// <summary>
    /// Open buttons at indices 0 to 3 go with Normal, Rare, Unique and Artifact; CreateRewardBox
    /// reads all four, and each entry needs a RewardBoxOpen component.
    /// </summary>
    public GameObject[] RewardBoxBtn;


    void Start()
    {
        // User has to be set before CreateRewardBox runs, because it reads the box counts from it.
        User = DB.Instance.USER;
        CreateRewardBox();
    }

    void Update()
    {

    }
    /// <summary>
    /// The four blocks below repeat the same steps with their own grade, count, button index and
    /// prefab names, reusing tempinitobj and reward.
    /// </summary>
    public void CreateRewardBox()
    {
        GameObject tempinitobj = Instantiate(Resources.Load("UI/RewardBoxIcon")) as GameObject;
        // The names RewardBox1 to RewardBox4 decide the order after the alphabetic sort at the
        // end.
        tempinitobj.name = "RewardBox1";
        RewardBoxIcon reward = tempinitobj.GetComponent<RewardBoxIcon>();
        reward.RewardBoxGrade = "Normal";
        // The count and its label are both taken from the user's data at creation time.
        reward.RewardBoxCnt = User.UserHaveRewardBoxCnt.NormalBoxCnt;
        reward.LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.NormalBoxCnt.ToString();
        reward.PopupGetRewardBoxObj = PopupGetRewardBoxObj;
        reward.waveMenuObj = waveMenuObj;
        reward.RewardBoxGridObj = RewardBoxGridObj;
        reward.InventoryMenu = InventoryMenu;
        // The icon and its open button point at each other: the icon keeps the button, and the
        // button's RewardBoxOpen keeps the icon so its OnClick can call OpenRewardBox.
        reward.RewardBoxOpenBtnObj = RewardBoxBtn[0];
        RewardBoxBtn[0].GetComponent<RewardBoxOpen>().MyRewardBoxObj = tempinitobj;

        // Setting transform.parent keeps the world transform, so the local scale is reset to one
        // afterwards to undo any scaling taken on from the grid.
        tempinitobj.transform.parent = RewardBoxGridObj.transform;
        tempinitobj.transform.localScale = Vector3.one;

        // For example, a NormalBoxCnt of 3 gives the ui_btn_open10 sprite and the BoxNormal2
        // model, while 0 gives ui_btn_open02 and BoxNormal1.
        if (reward.RewardBoxCnt > 0)
        {
            RewardBoxBtn[0].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
            reward.BoxObj = Instantiate(Resources.Load("UI/BoxNormal2")) as GameObject;
        }
        else
        {
            RewardBoxBtn[0].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open02";
            reward.BoxObj = Instantiate(Resources.Load("UI/BoxNormal1")) as GameObject;
        }

        // The box model becomes a child of the icon with the same fixed local position, 0.8 scale
        // and rotation in all four blocks, so a placement change must be made in each block.
        reward.BoxObj.transform.parent = tempinitobj.transform;
        reward.BoxObj.transform.localPosition = new Vector3(7f, 12f, -200f);
        reward.BoxObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        reward.BoxObj.transform.localRotation = Quaternion.Euler(10f, -170f, 0f);

        // Rare block: the same steps with RareBoxCnt and button index 1, and the grade label text
        // is also set from here on.
        tempinitobj = Instantiate(Resources.Load("UI/RewardBoxIcon")) as GameObject;
        tempinitobj.name = "RewardBox2";
        reward = tempinitobj.GetComponent<RewardBoxIcon>();
        reward.RewardBoxGrade = "Rare";
        reward.LabelRewardBoxGrade.text = "Rare";
        reward.RewardBoxCnt = User.UserHaveRewardBoxCnt.RareBoxCnt;
        reward.LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.RareBoxCnt.ToString();
        reward.PopupGetRewardBoxObj = PopupGetRewardBoxObj;
        reward.waveMenuObj = waveMenuObj;
        reward.RewardBoxGridObj = RewardBoxGridObj;
        reward.InventoryMenu = InventoryMenu;
        reward.RewardBoxOpenBtnObj = RewardBoxBtn[1];
        RewardBoxBtn[1].GetComponent<RewardBoxOpen>().MyRewardBoxObj = tempinitobj;

        tempinitobj.transform.parent = RewardBoxGridObj.transform;
        tempinitobj.transform.localScale = Vector3.one;
        if (reward.RewardBoxCnt > 0)
        {
            RewardBoxBtn[1].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
            reward.BoxObj = Instantiate(Resources.Load("UI/BoxRare2")) as GameObject;
        }
        else
        {
            RewardBoxBtn[1].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open02";
            reward.BoxObj = Instantiate(Resources.Load("UI/BoxRare1")) as GameObject;
        }
        reward.BoxObj.transform.parent = tempinitobj.transform;
        reward.BoxObj.transform.localPosition = new Vector3(7f, 12f, -200f);
        reward.BoxObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        reward.BoxObj.transform.localRotation = Quaternion.Euler(10f, -170f, 0f);

        // Unique block, using UniqueBoxCnt and button index 2.
        tempinitobj = Instantiate(Resources.Load("UI/RewardBoxIcon")) as GameObject;
        tempinitobj.name = "RewardBox3";
        reward = tempinitobj.GetComponent<RewardBoxIcon>();
        reward.RewardBoxGrade = "Unique";
        reward.LabelRewardBoxGrade.text = "Unique";
        reward.RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;
        reward.LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
        reward.PopupGetRewardBoxObj = PopupGetRewardBoxObj;
        reward.waveMenuObj = waveMenuObj;
        reward.RewardBoxGridObj = RewardBoxGridObj;
        reward.InventoryMenu = InventoryMenu;
        reward.RewardBoxOpenBtnObj = RewardBoxBtn[2];
        RewardBoxBtn[2].GetComponent<RewardBoxOpen>().MyRewardBoxObj = tempinitobj;

        tempinitobj.transform.parent = RewardBoxGridObj.transform;
        tempinitobj.transform.localScale = Vector3.one;
        if (reward.RewardBoxCnt > 0)
        {
            RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
            reward.BoxObj = Instantiate(Resources.Load("UI/BoxUnique2")) as GameObject;
        }
        else
        {
            RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open02";
            reward.BoxObj = Instantiate(Resources.Load("UI/BoxUnique1")) as GameObject;
        }
        reward.BoxObj.transform.parent = tempinitobj.transform;
        reward.BoxObj.transform.localPosition = new Vector3(7f, 12f, -200f);
        reward.BoxObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        reward.BoxObj.transform.localRotation = Quaternion.Euler(10f, -170f, 0f);

        // Artifact block, using ArtifactBoxCnt and button index 3.
        tempinitobj = Instantiate(Resources.Load("UI/RewardBoxIcon")) as GameObject;
        tempinitobj.name = "RewardBox4";
        reward = tempinitobj.GetComponent<RewardBoxIcon>();
        reward.RewardBoxGrade = "Artifact";
        reward.LabelRewardBoxGrade.text = "Artifact";
        reward.RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt;
        reward.LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
        reward.PopupGetRewardBoxObj = PopupGetRewardBoxObj;
        reward.waveMenuObj = waveMenuObj;
        reward.RewardBoxGridObj = RewardBoxGridObj;
        reward.InventoryMenu = InventoryMenu;
        reward.RewardBoxOpenBtnObj = RewardBoxBtn[3];
        RewardBoxBtn[3].GetComponent<RewardBoxOpen>().MyRewardBoxObj = tempinitobj;

        tempinitobj.transform.parent = RewardBoxGridObj.transform;
        tempinitobj.transform.localScale = Vector3.one;
        if (reward.RewardBoxCnt > 0)
        {
            RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
            reward.BoxObj = Instantiate(Resources.Load("UI/BoxArtifact2")) as GameObject;
        }
        else
        {
            RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open02";
            reward.BoxObj = Instantiate(Resources.Load("UI/BoxArtifact1")) as GameObject;
        }
        reward.BoxObj.transform.parent = tempinitobj.transform;
        reward.BoxObj.transform.localPosition = new Vector3(7f, 12f, -200f);
        reward.BoxObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        reward.BoxObj.transform.localRotation = Quaternion.Euler(10f, -170f, 0f);

        // Alphabetic sorting orders the children by name, RewardBox1 to RewardBox4, so the row
        // follows Normal, Rare, Unique, Artifact; Reposition then lays them out in that order.
        RewardBoxGridObj.GetComponent<UIGrid>().sorting = UIGrid.Sorting.Alphabetic;
        RewardBoxGridObj.GetComponent<UIGrid>().Reposition();
    }
}
