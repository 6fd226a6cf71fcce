/*
 * Keeps the battle roster in two lists split by side. When one list empties, it declares the other
 * side the winner and schedules every legion under the stage to hide. Legions join through Add and
 * leave through LegionDie. Survivors are told about each loss so they can retarget. EnemyKill
 * makes random kill decisions, guarded for the last unit. Children are destroyed on Clear, or when
 * the stage is disabled mid-fight.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightStage : MonoBehaviour
{
    /// <summary>
    /// Its sign is read by EnemyKill. LegionDie resets it to 0 on victory.
    /// </summary>
    private float _WinState;
    private List<FightLegion> _Alliance = new List<FightLegion>();
    private List<FightLegion> _Enemy = new List<FightLegion>();
    private bool _Fighting;

    /// <summary>
    /// Disabling the stage during a fight destroys all its children.
    /// </summary>
    void OnDisable()
    {
        if (_Fighting)
        {
            DeleteAll();
        }
    }

    private void DeleteAll()
    {
        _Fighting = false;
        // Destroy takes effect at the end of the frame, so indexing by childCount stays valid
        // during the loop.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Unlike DeleteAll, this also empties both rosters.
    /// </summary>
    public void Clear()
    {
        // A victory's pending hide must not reach the legions of the next battle.
        CancelInvoke("ClearOnVictory");
        DeleteAll();
        _Alliance.Clear();
        _Enemy.Clear();
    }
    
    public void Fight()
    {
        _Fighting = true;
    }

    private void ClearOnVictory()
    {
        // Hides every FightLegion under the stage, whichever list it was in.
        FightLegion[] legions = GetComponentsInChildren<FightLegion>();

        for (int i = 0; i < legions.Length; i++)
        {
            legions[i].Hide();
        }
    }

    private int GetAllianceTotal()
    {
        int total = 0;
        for (int i = 0; i < _Alliance.Count; i++)
        {
            total += _Alliance[i].Count;
        }

        return total;
    }

    private int GetEnemyTotal()
    {
        int total = 0;
        for (int i = 0; i < _Enemy.Count; i++)
        {
            total += _Enemy[i].Count;
        }

        return total;
    }

    /// <summary>
    /// Side 0 succeeds 50 of 100 rolls and other sides 20 of 100. The roll is skipped when
    /// _WinState has the guarded sign and the opposing side is down to one legion of at most one
    /// soldier.
    /// </summary>
    public bool EnemyKill(int side)
    {
        if (side == 0)
        {
            if (_WinState < 0 &&
                _Enemy.Count <= 1 && _Enemy[0].Count <= 1)
            {
                return false;
            }

            if (Random.Range(0, 100) < 50)
            {
                return true;
            }
        }
        else
        {
            if (_WinState > 0 &&
                _Alliance.Count <= 1 && _Alliance[0].Count <= 1)
            {
                return false;
            }
            if (Random.Range(0, 100) < 20)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Once the last legion of a side is removed, the other side celebrates. Legions hide after 6 s
    /// if the alliance lost, or 4 s if the enemy lost. Otherwise, survivors of the other side
    /// retarget if they aimed at the fallen legion.
    /// </summary>
    public void LegionDie(FightLegion legion)
    {
        if (_Alliance.Remove(legion))
        {
            if (_Alliance.Count == 0)
            {
                for (int i = 0; i < _Enemy.Count; i++)
                {
                    _Enemy[i].Victory();
                }

                _WinState = 0;
                Invoke("ClearOnVictory", 6f);
            }
            else
            {
                for (int i = 0; i < _Enemy.Count; i++)
                {
                    _Enemy[i].OnEnemyDeath(legion);
                }
            }
        }

        if (_Enemy.Remove(legion))
        {
            if (_Enemy.Count == 0)
            {
                for (int i = 0; i < _Alliance.Count; i++)
                {
                    _Alliance[i].Victory();
                }

                _WinState = 0;
                Invoke("ClearOnVictory", 4f);
            }
            else
            {
                for (int i = 0; i < _Alliance.Count; i++)
                {
                    _Alliance[i].OnEnemyDeath(legion);
                }
            }
        }

    }

    /// <summary>
    /// Searches the opposite side's list by legion position. Returns null when the asking legion is
    /// dead or no enemy remains, and ties keep the first.
    /// </summary>
    public FightLegion FighStageGetNearestEnemy(FightLegion legion)
    {
        if (!legion.IsAlive())
        {
            return null;
        }

        List<FightLegion> list;
        if (legion.side == 0)
        {
            list = _Enemy;
        }
        else
        {
            list = _Alliance;
        }


        Vector3 position = legion.GetPosition();
        float minDist = float.MaxValue;
        int index = -1;

        for (int i = 0; i < list.Count; i++)
        {
            float dist = (list[i].GetPosition() - position).magnitude;
            if (minDist > dist)
            {
                minDist = dist;
                index = i;
            }
        }

        if (index != -1)
        {
            return list[index];
        }

        return null;

    }

    public void Add(FightLegion legion)
    {
        if (legion.side == 0)
        {
            _Alliance.Add(legion);
        }
        else
        {
            _Enemy.Add(legion);
        }
    }

}
