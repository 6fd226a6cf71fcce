/*
 * A battle soldier driven by a per-frame state machine. The owning legion gives orders through
 * AttackTo, AttackAt, Siege and the move methods. Update then either lets the base class walk or
 * steps toward the target until it is within attack range, and after that calls Attack. The
 * OnAttack override settles a melee hit through the legion, or it fires a Bullet. AI parameters
 * come from ai.txt. They are loaded once in Awake into a static table shared by every instance,
 * and Start picks the row for the shape's ai id.
 */
using UnityEngine;
using System.Globalization;
using System.Collections.Generic;

public class FightCharacter : Character
{
    /// <summary>
    /// Owning legion. ATTACK does nothing while it is null, and it is the legion that hands out new
    /// targets.
    /// </summary>
    public FightLegion legion;
    /// <summary>
    /// When set, the soldier stops back to IDLE after its next OnAttack.
    /// </summary>
    public bool attackOnce;
    
    /// <summary>
    /// ATTACK chases a soldier, ATTACKAT closes on a fixed point, and SIEGE holds distance from a
    /// point. DIE is left only through Revive.
    /// </summary>
    protected enum STATE
    {
        IDLE,
        WALK,
        ATTACK,
        ATTACKAT,
        SIEGE,
        DIE,
    }
    private FightCharacter _TargetCharactor;
    private STATE _CurrState;

    /// <summary>
    /// One row of ai.txt. An empty bullet means a melee attack. watch is read by FightLegion as the
    /// distance at which a watching legion starts to attack.
    /// </summary>
    public class AI
    {
        public float range;
        public float watch;
        public float yOffset;
        public string bullet;
        public int maxBullet;
    }

    private AI _CurrAI;
    public AI currAI{ get { return _CurrAI; } }
    /// <summary>
    /// Zero means "not set yet", and Start then takes the AI range. SetRange overrides it.
    /// </summary>
    private float _AttackRange;
    private bool _BlowOnDie;
    /// <summary>
    /// Death-flight state used by BlowKilled. In _BlowParam, x is the flight time, y the distance
    /// pushed back and z the divisor of the arc height.
    /// </summary>
    private float _BlowTimer;
    private Vector2 _BlowOriginPos;
    private Vector3 _BlowParam;

    /// <summary>
    /// Static, so the table is parsed once and shared by all soldiers.
    /// </summary>
    private static Dictionary<int, AI> s_AIData = null;

    protected override void Awake()
    {
        base.Awake();
        // Loaded in Awake so that GetAI in Start already finds the table.
        AIDataCheckInit();
    }

    protected override void Start()
    {
        base.Start();
        _CurrAI = GetAI(_CurrShape.ai);
        // defalutAction 1 stops the soldier and 3 starts it in ATTACK. Any other value leaves the
        // state unchanged.
        if (defalutAction > 0)
        {
            switch (defalutAction)
            {
                case 1:
                    Stop();
                    break;
                case 3:
                    _CurrState = STATE.ATTACK;
                    break;
            }
        }

        // A range set through SetRange before Start is kept.
        if (_AttackRange == 0)
        {
            _AttackRange = currAI.range;
        }
    }

    public void RandomMoveSpeed()
    {
        // The speed varies by up to a fifth either way. For example, moveSpeed 5 gives a value
        // between 4 and 6.
        _MoveSpeed = moveSpeed + Random.Range(-moveSpeed / 5, moveSpeed / 5);
    }
    protected override void Update()
    {
        // Only WALK uses the base movement. The attack states move the soldier here with
        // SetPosition.
        if (_CurrState == STATE.WALK)
        {
            base.Update();
        }
        else if (_CurrState == STATE.ATTACK)
        {
            if (legion == null)
            {
                return;
            }

            // With no living target, the legion gives every soldier a new random target, and this
            // frame does nothing more.
            if (_TargetCharactor == null ||
               (_TargetCharactor != null && !_TargetCharactor.IsAlive()))
            {
                legion.AttackTarget(); 
                return;
            }

            Vector3 enemyPos = _TargetCharactor.transform.position;
            Vector3 currPos = this.transform.position;
            // z is dropped so that range checks are planar.
            enemyPos.z = 0;
            currPos.z = 0;


            // Out of range, the soldier steps toward the enemy by _MoveSpeed × deltaTime. For
            // example, speed 2 at 0.02 s gives 0.04 units per frame.
            if ((enemyPos - currPos).magnitude > _AttackRange)
            {
                _TargetDirection = (enemyPos - currPos).normalized;
                _TargetDirection.z = 0;
                Walk();
                SetPosition(currPos + _MoveSpeed * Time.deltaTime * _TargetDirection);
            }
            else
            {
                Attack();
            }
        }
        else if (_CurrState == STATE.ATTACKAT)
        {
            Vector3 currPos = this.transform.position;
            currPos.z = 0;
            // _TargetPosition already has z = 0, because AttackAt set it that way.
            if ((_TargetPosition - currPos).magnitude > _AttackRange)
            {
                _TargetDirection = (_TargetPosition - currPos).normalized;
                _TargetDirection.z = 0;
                Walk();
                SetPosition(currPos + _MoveSpeed * Time.deltaTime * _TargetDirection);
            }
            else
            {
                Attack();
            }
        }
        else if (_CurrState == STATE.SIEGE)
        {
            Vector3 currPos = this.transform.position;
            currPos.z = 0;
            // SIEGE keeps the soldier at about attack range. Inside the range it backs away from
            // the point, and outside it faces the point and attacks. With range 5 and distance 3,
            // it retreats.
            if ((_TargetPosition - currPos).magnitude < _AttackRange)
            {
                _TargetDirection = (currPos - _TargetPosition).normalized;
                _TargetDirection.z = 0;
                Walk();
                SetPosition(currPos + _MoveSpeed * Time.deltaTime * _TargetDirection);
            }
            else
            {
                _TargetDirection = (_TargetPosition - currPos).normalized;
                _TargetDirection.z = 0;
                Attack();
            }
        }
        else if (_CurrState == STATE.DIE)
        {
            if (_BlowOnDie)
            {
                // A zero origin marks the first DIE frame after BlowKilled, which records the
                // start point and rolls the flight parameters.
                if (_BlowOriginPos == Vector2.zero)
                {
                    _BlowOriginPos = this.transform.position;
                    _BlowParam.x = Random.Range(1f, 0.5f);
                    _BlowParam.y = Random.Range(0.5f, 1.5f);
                    _BlowParam.z = Random.Range(1.5f, 2f);
                }

                if (_BlowTimer < _BlowParam.x)
                {
                    // The soldier slides back, opposite _TargetDirection, by y over x seconds,
                    // plus a sine arc peaking at 1/z halfway through. For example, z = 2 lifts it
                    // 0.5 units at x/2.
                    SetPosition(Vector2.Lerp(_BlowOriginPos, _BlowOriginPos - (Vector2)_TargetDirection * _BlowParam.y, _BlowTimer / _BlowParam.x) + new Vector2(0, Mathf.Sin(Mathf.PI * _BlowTimer / _BlowParam.x) / _BlowParam.z));
                    _BlowTimer += Time.deltaTime;
                    if (_BlowTimer >= _BlowParam.x)
                    {
                        // The flight ends when the timer reaches its duration, and later DIE
                        // frames do nothing.
                        _BlowOnDie = false;
                    }
                }
            }
        }
    }

    public static FightCharacter Create(int shapeID)
    {
        return Character.Create<FightCharacter>(shapeID);
    }

    /// <summary>
    /// The legion link is set after construction, so Start in FightLegion can set it again for
    /// soldiers it already owns.
    /// </summary>
    public static FightCharacter Create(int shapeID, FightLegion legion)
    {
        FightCharacter charactor = Create(shapeID);
        charactor.legion = legion;
        return charactor;
    }

    public bool IsAlive()
    {
        return _CurrState != STATE.DIE;
    }

    /// <summary>
    /// Reads the target's state field directly. A missing target counts as not alive.
    /// </summary>
    public bool IsTargetAlive()
    {
        if (_TargetCharactor == null)
        {
            return false;
        }

        return _TargetCharactor._CurrState != STATE.DIE;
    }

    public void SetRange(float range)
    {
        _AttackRange = range;
    }

    /// <summary>
    /// Only a living target is handed to the legion's Kill.
    /// </summary>
    public void Kill()
    {
        if (_TargetCharactor == null ||
           (_TargetCharactor != null && !_TargetCharactor.IsAlive()))
        {
            return;
        }

        legion.Kill(_TargetCharactor);
    }

    public void Killed()
    {
        Die();
        _CurrState = STATE.DIE;
    }

    public void KilledHideRandom()
    {

        // The int Random.Range excludes 100, so 50 of the 99 values hide the body.
        if (Random.Range(1, 100) <= 50)
        {
            hideOnDeath = true;
        }
        else
        {
            hideOnDeath = false;
        }
        Die();
        _CurrState = STATE.DIE;
    }
    
    /// <summary>
    /// Resetting the origin to zero makes Update record a fresh start point on the next DIE frame.
    /// </summary>
    public void BlowKilled()
    {
        _BlowOriginPos = Vector2.zero;
        _BlowTimer = 0;
        _BlowOnDie = true;
        Die();
        _CurrState = STATE.DIE;
    }

    /// <summary>
    /// The call is ignored when the soldier is dead or the target is unchanged. A null target stops
    /// the soldier.
    /// </summary>
    public void AttackTo(FightCharacter target)
    {
        if (!IsAlive())
        {
            return;
        }

        if (target == _TargetCharactor)
        {
            return;
        }

        if (target == null)
        {
            Stop();
            return;
        }

        _TargetCharactor = target;

        _CurrState = STATE.ATTACK;
    }

    /// <summary>
    /// No alive check. TurnTo uses the unflattened position, and Update then approaches until
    /// within _AttackRange.
    /// </summary>
    public void AttackAt(Vector3 position)
    {
        position.z = 0;
        _TargetPosition = position;
        TurnTo(_TargetPosition - transform.position);
        _CurrState = STATE.ATTACKAT;
    }

    /// <summary>
    /// The choice is made against the AI range, not _AttackRange. For example, with AI range 4, a
    /// distance of 6 falls back to AttackAt and a distance of 3 enters SIEGE.
    /// </summary>
    public void Siege(Vector3 position)
    {
        position.z = 0;
        _TargetPosition = position;
        Vector3 currPos = this.transform.position;
        currPos.z = 0;
        if ((_TargetPosition - currPos).magnitude > _CurrAI.range)
        {
            AttackAt(position);
            return;
        }

        _CurrState = STATE.SIEGE;
    }

    public void Victory()
    {
        Stop();
    }

    /// <summary>
    /// The state is set to IDLE first, so the alive guard in Stop passes.
    /// </summary>
    public void Revive()
    {
        _CurrState = STATE.IDLE;
        Stop();
    }

    /// <summary>
    /// A dead soldier ignores Stop, so it stays in DIE.
    /// </summary>
    public override void Stop()
    {
        if (!IsAlive())
        {
            return;
        }

        base.Stop();
        _CurrState = STATE.IDLE;
        // A stopped soldier has no target, so AttackTo with the same soldier attacks again.
        _TargetCharactor = null;
    }

    /// <summary>
    /// The move overrides do nothing when the soldier is dead. Otherwise they switch to WALK so
    /// that Update hands movement to the base class.
    /// </summary>
    public override void MoveTo(Vector3 position)
    {
        if (!IsAlive())
        {
            return;
        }
        base.MoveTo(position);
        _CurrState = STATE.WALK;
    }

    public override void MoveForward(Vector3 direction, float distance)
    {
        if (!IsAlive())
        {
            return;
        }
        base.MoveForward(direction, distance);
        _CurrState = STATE.WALK;
    }

    public override void MoveForward(float distance)
    {
        if (!IsAlive())
        {
            return;
        }
        base.MoveForward(distance);
        _CurrState = STATE.WALK;
    }

    public override void MoveBackward(float distance)
    {
        if (!IsAlive())
        {
            return;
        }
        base.MoveBackward(distance);
        _CurrState = STATE.WALK;
    }

    public override void Attack()
    {
        if (!IsAlive())
        {
            return;
        }
        base.Attack();
    }

    /// <summary>
    /// Melee resolves the hit only in ATTACK. A ranged attack takes its aim point from the state,
    /// and states other than ATTACK, ATTACKAT and SIEGE fire nothing. With attackOnce, Stop runs
    /// before the bullet is made, but the aim point has already been chosen.
    /// </summary>
    public override void OnAttack()
    {
        base.OnAttack();
        if (_CurrAI.bullet == string.Empty)
        {
            if (_CurrState == STATE.ATTACK)
            {
                Kill();
            }
            if (attackOnce)
            {
                Stop();
            }
            return;
        }

        Vector3 targetPos;
        if (_CurrState == STATE.ATTACKAT ||
            _CurrState == STATE.SIEGE)
        {
            targetPos = this._TargetPosition;
            if (attackOnce)
            {
                Stop();
            }
        }
        else if (_CurrState == STATE.ATTACK)
        {
            if (_TargetCharactor == null)
            {
                targetPos = this._TargetPosition;
            }
            else
            {
                // The aim point is the target raised by the target's own yOffset.
                targetPos = _TargetCharactor.transform.position + new Vector3(0, _TargetCharactor._CurrAI.yOffset, 0);
            }
            
            if (attackOnce)
            {
                Stop();
            }
        }
        else
        {
            return;
        }

        // The bullet starts at this soldier raised by its own yOffset, and maxBullet is passed
        // along.
        Bullet.Create(_CurrAI.bullet, this, transform.position + new Vector3(0, _CurrAI.yOffset, 0), targetPos, _CurrAI.maxBullet);
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    /// <summary>
    /// Parsing throws on a malformed cell and Add throws on a duplicate id, so ai.txt must have
    /// unique numeric ids in column 0. Its decimals take a dot in any culture.
    /// </summary>
    private static void AIDataCheckInit()
    {
        // Columns are id, range, watch, yOffset, bullet and maxBullet, in that order.
        if (s_AIData == null)
        {
            s_AIData = new Dictionary<int, AI>();
            TableUtil tb = new TableUtil();
            tb.OpenFromData("ai.txt");
            for (int i = 0; i < tb.GetRecordsNum(); i++)
            {
                AI ai = new AI();
                ai.range = float.Parse(tb.GetValue(i, 1), CultureInfo.InvariantCulture);
                ai.watch = float.Parse(tb.GetValue(i, 2), CultureInfo.InvariantCulture);
                ai.yOffset = float.Parse(tb.GetValue(i, 3), CultureInfo.InvariantCulture);
                ai.bullet = tb.GetValue(i, 4);
                ai.maxBullet = int.Parse(tb.GetValue(i, 5));
                s_AIData.Add(int.Parse(tb.GetValue(i, 0)), ai);
            }
        }
    }

    /// <summary>
    /// Unknown ids fall back to row 1, so ai.txt needs an id 1 entry.
    /// </summary>
    private static AI GetAI(int aiID)
    {
        if (s_AIData.ContainsKey(aiID))
        {
            return s_AIData[aiID];
        }

        return s_AIData[1];
    }
}
