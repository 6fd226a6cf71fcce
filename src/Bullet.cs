/*
 * Pools projectile objects per prefab key and moves each active one every frame until it arrives.
 * Create reuses a deactivated instance or builds a new one up to a cap, then sets owner, start and
 * target before calling Reset. When the subclass's Moving reports arrival, OnMovingEnd kills the
 * owner and deactivates the object, which frees it for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Bullet : MonoBehaviour
{
    /// <summary>
    /// Shared by every subclass; an inactive entry is one free for reuse.
    /// </summary>
    private static Dictionary<string, List<Bullet>> s_Bullet = new Dictionary<string, List<Bullet>>();

    protected FightCharacter _OwnCharactor;
    public float moveSpeed = 1.0f;

    protected Vector3 _FromPosition = Vector3.zero;
    protected Vector3 _TargetPosition = Vector3.zero;

    void Update()
    {
        if (Moving())
        {
            OnMovingEnd();
        }
    }

    protected void SetPosition(Vector3 pos)
    {
        pos.z = 0;
        this.transform.position = pos;
    }

    /// <summary>
    /// 在移动中，返回是否已经到达
    /// </summary>
    protected abstract bool Moving();

    /// <summary>
    /// 移动结束后调用
    /// </summary>
    protected virtual void OnMovingEnd()
    {
        if (_OwnCharactor != null)
        {
            _OwnCharactor.Kill();
        }
        // Deactivating is what hands the bullet back to the pool, since Create only reuses
        // inactive entries.
        this.gameObject.SetActive(false);
    }

    protected virtual void Reset()
    {
    }

    public static Bullet Create(string prefab, FightCharacter charactor, Vector3 fromPosition, Vector3 targetPosition, int maxCount)
    {
        if (s_Bullet.ContainsKey(prefab) == false)
        {
            s_Bullet.Add(prefab, new List<Bullet>());
        }

        fromPosition.z = 0;
        targetPosition.z = 0;

        Bullet bullet = null;
        // If several entries are inactive, the last one found is taken.
        foreach (var item in s_Bullet[prefab])
        {
            if (item.gameObject.activeSelf == false)
            {
                bullet = item;
            }
        }

        if (bullet == null)
        {
            // With maxCount 3 and three active bullets nothing is created, so the result can be
            // null.
            if (s_Bullet[prefab].Count >= maxCount)
            {
                return null;
            }
            if (s_Bullet[prefab].Count > 0)
            {
                // Later instances are cloned from the first pooled object instead of loading the
                // prefab again.
                var go = GameObject.Instantiate(s_Bullet[prefab][0].gameObject);
                bullet = go.GetComponent<Bullet>();
                s_Bullet[prefab].Add(bullet);
            }
            else
            {
                var go = GameObject.Instantiate(ResourceManager.LoadPrefab(prefab));
                bullet = go.GetComponent<Bullet>();
                s_Bullet[prefab].Add(bullet);
            }
        }

        bullet._OwnCharactor = charactor;
        bullet.gameObject.SetActive(true);
        bullet.transform.SetParent(null);
        bullet.transform.localScale = Vector3.one;
        bullet.SetPosition(fromPosition);
        bullet._FromPosition = fromPosition;
        bullet._TargetPosition = targetPosition;
        // Runs last so subclasses see the new start and target positions.
        bullet.Reset();
        return bullet;
    }

    public static void Clear()
    {
        foreach (var item in s_Bullet)
        {
            foreach (var value in item.Value)
            {
                // Skips entries whose objects Unity has already destroyed.
                if (value != null)
                {
                    GameObject.Destroy(value.gameObject);
                }
            }
        }
        s_Bullet.Clear();
    }
}
