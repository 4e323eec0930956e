/*
 * Fires a beam that grows from startPos along shootDir and is drawn as a chain of fixed-length
 * child segments. Hits are found by casting rays from the main camera through points sampled along
 * the beam. Shoot sets the start, direction and a frame countdown, and Start reads the owner's
 * skill data and spawns the end effect at startPos. Each Update tests for hits, grows or shrinks
 * curLength, adds or removes fragments to cover it, places them, and moves the end effect.
 * LateUpdate then aligns the fragments' texture scrolling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Laser : MonoBehaviour
{
    private void ClearFragments()
    {
        for (int i = 0; i < this.fragments.Count; i++)
        {
            UnityEngine.Object.Destroy(this.fragments[i].gameObject);
        }
        this.fragments.Clear();
    }

    private void Start()
    {
        this.curLength = 0f;
        this.data = this.owner.skillData[this.owner.curState];
        this.endPs = ParticleSystemMgr.GetInstance().GenParticleSystem("shouji02", false);
        this.endPs.transform.position = this.startPos;
    }

    /// <summary>
    /// Gives the end effect a very short life so it fades out on its own, then destroys the
    /// fragments and the laser object.
    /// </summary>
    public void Clear()
    {
        this.ClearFragments();
        this.endPs.GetComponent<ParticleScaling>().life = 0.01f;
        UnityEngine.Object.Destroy(base.gameObject);
    }

    /// <summary>
    /// Returns true when the target took the hit. A missile is handled first; any other collider is
    /// treated as the child of a Monster, and dead, invisible or cleared monsters are skipped.
    /// </summary>
    private bool OnColliderIn(GameObject other, Vector3 pos)
    {
        if (other.layer == LayerMask.NameToLayer("BossMissile"))
        {
            GameObject explosion = ParticleSystemMgr.GetInstance().GenParticleSystem("FeiJiBaoZa01", other.transform.position, other.transform.rotation, false, 0f);
            explosion.GetComponent<ParticleScaling>().life = 1f;
            other.GetComponent<BossMissile>().UpdateAndDestroy(this.owner.userID);
            return true;
        }
        Monster monster = other.transform.parent.GetComponent<Monster>();
        if (monster.life <= 0f)
        {
            return false;
        }
        if (!monster.IsVisible())
        {
            return false;
        }
        if (monster.clear)
        {
            return false;
        }
        // In mode 1, only the laser owned by the local user reports the hit to the client. The
        // impact effect below still plays for every laser.
        if (GameMgr.curMode == 1)
        {
            if (this.owner.userID == GameMgr.userID)
            {
                Core.Singleton<GlobalClient>.Inst.Hit(monster.insID, this.data.id, this.Id, pos, this.data.cost);
            }
        }
        else
        {
            monster.BeShootLocal(pos, this.data.power);
        }
        GameObject hitEffect = ParticleSystemMgr.GetInstance().GenParticleSystem(this.data.se2, pos, base.transform.rotation, false, 0f);
        hitEffect.GetComponent<ParticleScaling>().life = 1f;
        return true;
    }

    private void Update()
    {
        float distance = 0f;
        Vector3 origin = Camera.main.transform.position;
        bool notBlocked = true;
        while (true)
        {
            // Samples are spaced at velocity * 0.333. For example, a velocity of 3 gives a spacing
            // of about 1, so a beam 7 long is tested at 7 points.
            distance += this.data.velocity * 0.333f;
            if (distance > this.curLength)
            {
                break;
            }
            Vector3 point = this.startPos + distance * this.shootDir;
            Vector3 vector = point - Camera.main.transform.position;
            RaycastHit raycastHit;
            // Layers are tried in this order, and the first layer with a hit wins. Because of the
            // && order, OnColliderIn runs on every hit, but the beam is cut at that sample only
            // when attackType is 1.
            if ((Physics.Raycast(origin, vector, out raycastHit, 50f, 1 << LayerMask.NameToLayer("FeiJi"))
                || Physics.Raycast(origin, vector, out raycastHit, 50f, 1 << LayerMask.NameToLayer("Chuan"))
                || Physics.Raycast(origin, vector, out raycastHit, 50f, 1 << LayerMask.NameToLayer("Building"))
                || Physics.Raycast(origin, vector, out raycastHit, 50f, 1 << LayerMask.NameToLayer("BossMissile")))
                && this.OnColliderIn(raycastHit.transform.gameObject, point)
                && this.attackType == 1)
            {
                this.curLength = distance;
                notBlocked = false;
                break;
            }
        }

        // State 0 grows the beam by 78 units per second toward about 26 unless something blocked
        // it. Life counts frames: with life 10 it switches to state 1 on the 11th frame.
        if (this.state == 0)
        {
            if (this.curLength < 26f && notBlocked)
            {
                this.curLength += Time.deltaTime * 26f * 3f;
            }
            if (this.life <= 0)
            {
                this.state = 1;
            }
            else
            {
                this.life--;
            }
        }
        else if (this.state == 1)
        {
            // State 1 shrinks the beam at the same rate and removes the laser once it is 1 unit or
            // shorter.
            if (this.curLength > 1f)
            {
                this.curLength -= Time.deltaTime * 26f * 3f;
                this.curLength = Mathf.Max(this.curLength, 0f);
            }
            else
            {
                this.Clear();
                return;
            }
        }

        // Keeps the fragment count just enough to cover curLength. For example, a length of 7
        // grows to 3 fragments (9), and a length of 5 with 3 fragments drops to 2, since 9 >= 5 +
        // 3.
        float totalLength = (float)this.fragments.Count * this.singleLen;
        if (totalLength < this.curLength)
        {
            while (totalLength < this.curLength)
            {
                this.AddFragment();
                totalLength = (float)this.fragments.Count * this.singleLen;
            }
        }
        else if (totalLength >= this.curLength + this.singleLen)
        {
            while (totalLength >= this.curLength + this.singleLen && this.DelFragment())
            {
                totalLength = (float)this.fragments.Count * this.singleLen;
            }
        }

        float segmentStart = 0f;
        for (int i = 0; i < this.fragments.Count; i++)
        {
            // Only the last fragment is shortened. With a length of 7 the segments are 0-3, 3-6
            // and 6-7.
            float segmentEnd = Mathf.Min(segmentStart + this.singleLen, this.curLength);
            this.fragments[i].startPos = this.startPos + segmentStart * this.shootDir;
            this.fragments[i].endPos = this.startPos + segmentEnd * this.shootDir;
            segmentStart += this.singleLen;
        }

        // For skill 6, widths are set from the tip backward: 0.75 to 1.5, then 1.5 to 2.25, then
        // 2.25 to 3, then 3 after that, so the beam narrows toward its end.
        if (this.data.id == 6)
        {
            int step = 1;
            float endWidth = (float)step * 0.25f * 3f;
            for (int i = this.fragments.Count - 1; i >= 0; i--)
            {
                float startWidth = (step >= 3) ? 3f : (endWidth + 0.75f);
                if (this.fragments[i].line != null)
                {
                    this.fragments[i].line.SetWidth(startWidth, endWidth);
                }
                endWidth = startWidth;
                step++;
            }
        }

        this.endPos = this.startPos + this.curLength * this.shootDir;
        this.endPs.transform.position = this.endPos;
        this.endPs.transform.forward = this.shootDir;
    }

    private void LateUpdate()
    {
        this.SyncFragment();
    }

    private void AddFragment()
    {
        // The prefab is loaded again on every call.
        UnityEngine.Object original = Resources.Load("Prefabs/Skill/" + this.data.prefab);
        if (original != null)
        {
            GameObject fragmentObject = UnityEngine.Object.Instantiate(original) as GameObject;
            // Only the first fragment keeps UVScroll. SyncFragment copies its offset to the others
            // so they all scroll together.
            if (this.fragments.Count > 0)
            {
                UnityEngine.Object.Destroy(fragmentObject.GetComponent<UVScroll>());
            }
            // Parenting to the laser means the fragments are destroyed along with it.
            fragmentObject.transform.parent = base.transform;
            LaserFragment laserFragment = fragmentObject.AddComponent<LaserFragment>();
            this.fragments.Add(laserFragment);
        }
    }

    private void SyncFragment()
    {
        if (this.fragments.Count <= 1)
        {
            return;
        }
        Vector2 mainTextureOffset = this.fragments[0].gameObject.renderer.material.mainTextureOffset;
        for (int i = 1; i < this.fragments.Count; i++)
        {
            this.fragments[i].gameObject.renderer.material.mainTextureOffset = mainTextureOffset;
        }
    }

    public void Shoot(Vector3 pos, Vector3 dir)
    {
        this.startPos = pos;
        this.state = 0;
        // Life is the number of frames the beam stays in its growing state before it retracts.
        this.life = 10;
        this.shootDir = dir;
    }

    /// <summary>
    /// Removes the fragment at the tip. It returns false when none are left, which ends the
    /// trimming loop in Update.
    /// </summary>
    private bool DelFragment()
    {
        if (this.fragments.Count > 0)
        {
            UnityEngine.Object.Destroy(this.fragments[this.fragments.Count - 1].gameObject);
            this.fragments.RemoveAt(this.fragments.Count - 1);
            return true;
        }
        return false;
    }

    public Vector3 startPos;

    public int life;

    public Hero owner;

    public SkillData data;

    private int attackType;

    private GameObject endPs;

    public int Id;

    private Vector3 shootDir;

    private Vector3 endPos;

    private int state;

    private float curLength;

    /// <summary>
    /// Length of one fragment in world units.
    /// </summary>
    private float singleLen = 3f;

    private List<LaserFragment> fragments = new List<LaserFragment>();
}
