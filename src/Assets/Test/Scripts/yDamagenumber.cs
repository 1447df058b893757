// A floating damage number (the rDamageFont prefab of yMonsterCtrl): shows the value, larger and red on a critical, rises and fades out.
using UnityEngine;

public class yDamagenumber : MonoBehaviour
{
    float LifeTime = 1.0f;
    float RiseSpeed = 1.0f;

    UILabel MyLabel;
    float MyTime;

    public void OnCreateNumber(int iNum, bool bCritical)
    {
        MyLabel = GetComponent<UILabel>();
        if (MyLabel == null)
            return;

        MyLabel.text = iNum.ToString();
        if (bCritical)
        {
            MyLabel.color = Color.red;
            MyLabel.fontSize = MyLabel.fontSize * 3 / 2;
        }
        else
        {
            MyLabel.color = Color.white;
        }
    }

    void Update()
    {
        MyTime += Time.deltaTime;

        transform.position += Vector3.up * RiseSpeed * Time.deltaTime;

        if (MyLabel != null)
            MyLabel.alpha = 1.0f - MyTime / LifeTime;

        if (MyTime >= LifeTime)
            Destroy(gameObject);
    }
}
