using UnityEngine;

/// <summary>
/// 结算时的金币飞行(顶层相机)：散开后飞向玩家的金币栏，最后一个到达时显示总数
/// </summary>
public class DiamondFly_TC : MonoBehaviour
{
    public int allNum;
    public int user_id;
    public Vector3 finalPos;

    private Vector3 mSpreadPos;
    private bool mSpread = true;
    private float mSpeed = 4f;

    void Start()
    {
        Vector3 pos = transform.position;
        mSpreadPos = new Vector3(pos.x + Random.Range(-1f, 1f), pos.y + Random.Range(-1f, 1f), pos.z);
    }

    void Update()
    {
        Vector3 target = mSpread ? mSpreadPos : finalPos;
        transform.position = Vector3.MoveTowards(transform.position, target, mSpeed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target) > 0.05f)
        {
            return;
        }
        if (mSpread)
        {
            mSpread = false;
            mSpeed = 8f;
            return;
        }
        if (allNum > 0 && Core.MonSingleton<Battle>.IsExist())
        {
            Battle.GetInstance().ShowAddNum(user_id, allNum, 0, string.Empty, false);
            AudioMgr.GetInstance().PlaySound("gold_0", false, true, 1f, false);
        }
        Destroy(gameObject);
    }
}
