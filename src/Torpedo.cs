using UnityEngine;

/// <summary>
/// 剧情关的鱼雷：从船前方的水下驶向目标船，撞上后由StoryStage结算伤害
/// </summary>
public class Torpedo : MonoBehaviour
{
    public Monster target;

    private float mSpeed = 6f;

    void Start()
    {
        if (target == null)
        {
            for (int i = 0; i < StoryMgr.GetInstance().allMonsters.Count; ++i)
            {
                Monster ship = StoryMgr.GetInstance().allMonsters[i];
                if (!ship.enemy && ship.type == 0 && ship.CanWork)
                {
                    target = ship;
                    break;
                }
            }
        }
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }
        Vector3 pos = target.transform.position;
        transform.position = new Vector3(pos.x + Random.Range(-8f, 8f), pos.y, pos.z + 20f);
    }

    void Update()
    {
        if (target == null || !target.CanWork || !target.gameObject.activeSelf)
        {
            Destroy(gameObject);
            return;
        }
        Vector3 pos = target.transform.position;
        transform.LookAt(pos);
        transform.position = Vector3.MoveTowards(transform.position, pos, mSpeed * Time.deltaTime);
        if (Vector3.Distance(transform.position, pos) > 1f)
        {
            return;
        }
        StoryStage.GetInstance().TorpedoHit(target, transform);
        Destroy(gameObject);
    }
}
