using UnityEngine;

/// <summary>
/// Boss发射的导弹：先散开升空，再悬停，瞄准玩家的导弹随后飞向该玩家的炮台；可被子弹击毁
/// </summary>
public class BossMissile : MonoBehaviour
{
    public int user_id;
    public int ins_id;
    public int aimHero;
    public int shootTimes;
    public Vector3 curTargetPos;
    public Vector3 stopPos;

    //0升空,1飞向悬停点,2悬停,3飞向玩家
    private int mState;
    private float mStopTime = 3f;
    private float mSpeed = 6f;
    private Vector3 mHeroPos;

    void Update()
    {
        if (mState == 2)
        {
            mStopTime -= Time.deltaTime;
            if (mStopTime > 0 || aimHero != 1)
            {
                return;
            }
            mHeroPos = Battle.GetInstance().GetHeroPos(user_id);
            mState = 3;
            mSpeed = 10f;
        }

        Vector3 target = mState == 0 ? curTargetPos : (mState == 1 ? stopPos : mHeroPos);
        if (transform.position != target)
        {
            transform.LookAt(target);
        }
        transform.position = Vector3.MoveTowards(transform.position, target, mSpeed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target) > 0.05f)
        {
            return;
        }

        if (mState < 2)
        {
            mState++;
            return;
        }

        //打中玩家
        ParticleSystemMgr.GetInstance().GenParticleSystem("FeiJiBaoZa01", transform.position, transform.rotation, true, 0f);
        if (user_id == GameMgr.userID && !GameMgr.offlineMode)
        {
            Core.Singleton<GlobalClient>.Inst.HitByMissile();
        }
        Destroy(gameObject);
    }

    //被玩家击毁
    public void UpdateAndDestroy(int userId)
    {
        if (userId == GameMgr.userID && !GameMgr.offlineMode)
        {
            Core.Singleton<GlobalClient>.Inst.HitMissile(ins_id);
        }
        Destroy(gameObject);
    }
}
