/*
 * A legion of FightCharacters that acts as one unit in battle. In Start, a legion flagged for
 * battle registers with a FightStage shared by all legions and links every soldier back to itself.
 * LateUpdate runs a small AI. WATCH waits until the nearest enemy legion is within the first
 * soldier's watch distance. SEARCH attacks the nearest enemy at once. Entering ATTACK gives each
 * soldier a random soldier of the target legion. Most other commands pass the same call on to
 * every soldier.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightLegion : Legion
{
    public enum STATE
    { 
        IDLE,
        SEARCH,
        ATTACK,
        WATCH,
        DIE,
    }

    /// <summary>
    /// Starts as IDLE, the enum's first member. AI_Logic acts only in WATCH and SEARCH.
    /// </summary>
    private STATE _State;

    /// <summary>
    /// Side 0 is listed as alliance in FightStage, and any other value as enemy.
    /// </summary>
    public int side;
    public bool fightStage;
    private FightLegion _TargetLegion;
    public FightStage fightStageRef;
    /// <summary>
    /// Static, so the first legion to start fixes the stage, and fightStageRef of later legions is
    /// ignored.
    /// </summary>
    private static FightStage _FightStage;

    /// <summary>
    /// Returns null out of range. Soldiers are cast, since Set&lt;FightCharacter&gt; fills _Legion.
    /// </summary>
    private FightCharacter LegionGet(int index)
    {
        if (index < 0 || index >= _Legion.Count)
        {
            return null;
        }

        return (FightCharacter)_Legion[index];
    }

    protected override void Start()
    {

        base.Start();
        if (fightStage)
        {
            if (_FightStage == null)
            {
                _FightStage = fightStageRef != null ? fightStageRef: fruit.scenceManager.cityScence.fightStage;
            }
            _FightStage.Add(this);
            // Links each soldier to this legion so that its ATTACK state can ask for retargeting.
            for (int i = 0; i < _Legion.Count; i++)
            {
                LegionGet(i).legion = this;
            }
        }  
     
    }

    /// <summary>
    /// LateUpdate runs after every Update in the frame, so AI decisions see this frame's soldier
    /// positions.
    /// </summary>
    void LateUpdate()
    {
        AI_Logic();
    }

    public static FightLegion Create(int shapeID, int num)
    {
        return Legion.Create<FightLegion>(shapeID, num);
    }

    public void Set(int shapeID, int num )
    {
        Set<FightCharacter>(shapeID, num);
    }

    public void Fill(int shapeID)
    {
        // A full formation has col × row soldiers. For example, 4 columns by 5 rows gives 20.
        Character.Shape shape = Character.GetShape(shapeID);
        
        int count = shape.col * shape.row;

        Set<FightCharacter>(shapeID, count);
     
    }

    public bool IsAlive()
    {
        return _State != STATE.DIE;
    }

    /// <summary>
    /// Distance includes z. Ties keep the lowest index, and an empty legion returns null.
    /// </summary>
    public FightCharacter GetNearestFightCharacter(Vector3 position)
    {
        float minDist = float.MaxValue;
        int index = -1;
        for (int i = 0; i < _Legion.Count; i++)
        {
         
            float dist = (LegionGet(i).transform.position - position).magnitude;
            if (minDist > dist)
            {
                minDist = dist;
                index = i;
            }
        }

        if (index != -1)
        {
            return LegionGet(index);
        }

        return null;
    }

    public FightCharacter GetRandomFightCharacter()
    {
        // The int Random.Range excludes the upper bound. An empty legion gives 0, for which
        // LegionGet returns null.
        return LegionGet(Random.Range(0, _Legion.Count));
    }

    /// <summary>
    /// The first soldier stands for the legion's position. A dead legion reports zero.
    /// </summary>
    public Vector3 GetPosition()
    {
        if (!IsAlive())
        {
            return Vector3.zero;
        }

        return LegionGet(0).transform.position;
    }

    public bool Kill(FightCharacter targetCharactor)
    {
        return false;
    }

    public void Search()
    {
        AI_EnterState(STATE.SEARCH);
    }

    public void Watch()
    {
        Stop();
        AI_EnterState(STATE.WATCH);

    }

    /// <summary>
    /// IDLE stops AI_Logic from retargeting.
    /// </summary>
    public void Victory()
    {
        AI_EnterState(STATE.IDLE);
        for (int i = 0; i < _Legion.Count; i++)
        {
             LegionGet(i).Victory();
        }
    }

    public void AttackOnlyAlive()
    {
        for (int i = 0; i < _Legion.Count; i++)
        {
            if (LegionGet(i).IsAlive())
            {
                LegionGet(i).Attack();
            }
        }
    }
    /// <summary>
    /// Each soldier draws its own random target. Nothing happens while there is no living target
    /// legion.
    /// </summary>
    public void AttackTarget()
    {
        if (_TargetLegion == null ||
            (!_TargetLegion.IsAlive()))
        {
            return;
        }

        for (int i = 0; i < _Legion.Count; i++)
        {
            LegionGet(i).AttackTo(_TargetLegion.GetRandomFightCharacter());
        }
    }

    public void AttackAt(Vector3 position)
    {
        for (int i = 0; i < _Legion.Count; i++)
        {
            LegionGet(i).AttackAt(position);
        }
    }

    public void Siege(Vector3 position)
    {
        for (int i = 0; i < _Legion.Count; i++)
        {
            LegionGet(i).Siege(position);
        }
    }

    public void SetMoveSpeed(float speed)
    {
        for (int i = 0; i < _Legion.Count; i++)
        {
            LegionGet(i).SetSpeed(speed);
        }
    }

    public void RandomMoveSpeed()
    {
        for (int i = 0; i < _Legion.Count; i++)
        {
            LegionGet(i).RandomMoveSpeed();
        }
    }

    public void SetRange(float range)
    {
        for (int i = 0; i < _Legion.Count; i++)
        {
            LegionGet(i).SetRange(range);
        }
    }

    /// <summary>
    /// One living soldier is picked uniformly. Nothing happens when none are alive.
    /// </summary>
    public void RandomDie()
    {
        List<FightCharacter> list = new List<FightCharacter>();
        for (int i = 0; i < _Legion.Count; i++)
        {
            if (LegionGet(i).IsAlive())
            {
                list.Add(LegionGet(i));
            }
        }

        if (list.Count > 0)
        {
            list[Random.Range(0, list.Count)].BlowKilled();
        }
    }

    public void RandomDieNormal()
    {
        List<FightCharacter> list = new List<FightCharacter>();
        for (int i = 0; i < _Legion.Count; i++)
        {
            if (LegionGet(i).IsAlive())
            {
                list.Add(LegionGet(i));
            }
        }

        if (list.Count > 0)
        {
            list[Random.Range(0, list.Count)].Killed();
        }
    }

    public void RandomDieRandomHide()
    {
        List<FightCharacter> list = new List<FightCharacter>();
        for (int i = 0; i < _Legion.Count; i++)
        {
            if (LegionGet(i).IsAlive())
            {
                list.Add(LegionGet(i));
            }
        }

        if (list.Count > 0)
        {
            list[Random.Range(0, list.Count)].KilledHideRandom();
        }
    }

    /// <summary>
    /// Every soldier moves by the same vector, measured from the first soldier, so the formation
    /// keeps its shape. Only the first soldier reports the move's end.
    /// </summary>
    public override void MoveTo(Vector3 pos)
    {
        if (_Legion.Count == 0)
        {
            return ;
        }
        Vector3 forward = pos - LegionGet(0).transform.position;
        forward.z = 0;
        float dist = forward.magnitude;
        for (int i = 0; i < _Legion.Count; i++)
        {
            LegionGet(i).MoveForward(forward, dist);
        }

        LegionGet(0).onMoveEnd = OnMoveEnd;
    }

    public override void MoveForward(float distance)
    {
        if (_Legion.Count == 0)
        {
            return ;
        }
        for (int i = 0; i < _Legion.Count; i++)
        {
            LegionGet(i).MoveForward(distance);
        }

        LegionGet(0).onMoveEnd = OnMoveEnd;
    }

    public override void MoveBackward(float distance)
    {
        if (_Legion.Count == 0)
        {
            return ;
        }

        for (int i = 0; i < _Legion.Count; i++)
        {
            LegionGet(i).MoveBackward(distance);
        }

        LegionGet(0).onMoveEnd = OnMoveEnd;
    }

    /// <summary>
    /// Sets the flag before attacking, so each soldier stops after its next OnAttack.
    /// </summary>
    public void AttackOnce()
    {
        for (int i = 0; i < _Legion.Count; i++)
        {
            LegionGet(i).attackOnce = true;
            LegionGet(i).Attack();
        }
    }

    /// <summary>
    /// Retargets only when the fallen legion was this legion's target.
    /// </summary>
    public void OnEnemyDeath(FightLegion legion)
    {
        if (legion == _TargetLegion)
        {
            AI_EnterState(STATE.SEARCH);
        }
    }

    /// <summary>
    /// Only ATTACK has an entry action. Other states just record the state.
    /// </summary>
    private void AI_EnterState(STATE state)
    {
        _State = state;
        switch (state)
        {
            case STATE.ATTACK:
                AttackTarget();
                break;
        }
    }

    private void AI_Logic()
    {
        if (_State == STATE.WATCH)
        {
            if (_TargetLegion == null)
            {
                // The first WATCH frame picks a target, and later frames test its distance. For
                // example, with watch 10, a distance of 8 triggers ATTACK. The target is not
                // re-picked while one is set.
                _TargetLegion = _FightStage.FighStageGetNearestEnemy(this);
            }
            else if ((_TargetLegion.GetPosition() - GetPosition()).magnitude <= LegionGet(0).currAI.watch)
            {
                AI_EnterState(STATE.ATTACK);
            }
        }
        else if (_State == STATE.SEARCH)
        {
            // Re-queried every frame until an enemy exists. Once in ATTACK, the AI does no more.
            _TargetLegion = _FightStage.FighStageGetNearestEnemy(this);
            if (_TargetLegion != null)
            {
                AI_EnterState(STATE.ATTACK);
            }
        }
    }
}
