using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One figure of a shape: its "Sprite" child shows the art of the current action and facing, and
/// Update walks it to the move target at _MoveSpeed.
/// </summary>
public class Character : MonoBehaviour {
    /// <summary>
    /// One line of Resources/shape.txt, tab-separated, no header: id, row, col, ai, num (members per
    /// legion), then seconds: attack (one attack cycle), hit (the hit within it), die, sp1, sp2 and
    /// fade (hide or show).
    /// </summary>
    public class Shape {
        public int row;
        public int col;
        public int ai;
        public int num;
        public float attack, hit, die, sp1, sp2, fade;
    }

    public delegate void OnEvent(Character character);

    // Also the art names; defalutAction takes these numbers.
    enum ACTION { NONE, IDLE, WALK, ATTACK, DIE, SP1, SP2, HIDE, SHOW }

    public OnEvent onMoveEnd;
    public OnEvent onSP1End;
    public OnEvent onSP2End;
    public int shapeID;
    public float moveSpeed = 1f;
    /// <summary>
    /// CAMP_DIRECTION index turned to at Start; -1 keeps the facing.
    /// </summary>
    public int defalutDirction = -1;
    /// <summary>
    /// Action played at Start: 1 idle, 2 walk, 3 attack, ...; 0 plays none.
    /// </summary>
    public int defalutAction;
    public bool hideOnDeath;
    public bool disableOnHide;

    protected Shape _CurrShape;
    protected Vector3 _TargetDirection = Direction(0);
    protected Vector3 _TargetPosition;
    protected float _MoveSpeed;

    bool _Moving;
    float _WalkAnimeSpeed = 1f;
    SpriteRenderer _Sprite;
    ACTION _Action;
    AnimationClip _Anime;
    Coroutine _Events;

    static Dictionary<int, Shape> s_Shapes;

    public Vector3 targetDirection { get { return _TargetDirection; } }
    public Shape currShape { get { return _CurrShape; } }
    /// <summary>
    /// The facing nearest targetDirection.
    /// </summary>
    public CAMP_DIRECTION currDirection {
        get {
            double angle = System.Math.Atan2(_TargetDirection.y, _TargetDirection.x) * 180 / System.Math.PI;
            return (CAMP_DIRECTION)((int)System.Math.Floor((angle + 360) / 45) % 8);
        }
    }

    static Vector3 Direction(int index) {
        double angle = (22.5 + 45 * index) * System.Math.PI / 180;
        return new Vector3((float)System.Math.Cos(angle), (float)System.Math.Sin(angle), 0);
    }

    protected virtual void Awake() {
        _Sprite = transform.FindChild("Sprite").GetComponent<SpriteRenderer>();
    }

    protected virtual void Start() {
        // Create has set the shape already; a character placed in the scene gets it from shapeID.
        if (_CurrShape == null)
            SetShape(shapeID);
        // Zero means unset, so a speed set before Start stays.
        if (_MoveSpeed == 0)
            _MoveSpeed = moveSpeed;
        if (defalutDirction >= 0)
            TurnTo(defalutDirction);
        if (defalutAction > 0 && defalutAction <= (int)ACTION.SHOW)
            Play((ACTION)defalutAction);
    }

    // A deactivation stopped the action's events; the action starts over.
    void OnEnable() {
        if (_Action > ACTION.WALK)
            _Events = StartCoroutine(Events(_Action));
    }

    protected virtual void Update() {
        if (!_Moving)
            return;
        Vector3 pos = transform.position;
        pos.z = 0;
        Vector3 left = _TargetPosition - pos;
        float step = _MoveSpeed * Time.deltaTime;
        if (left.magnitude > step) {
            SetPosition(pos + left.normalized * step);
            return;
        }
        SetPosition(_TargetPosition);
        OnArrive();
    }

    protected virtual void OnArrive() {
        Stop();
        if (onMoveEnd != null)
            onMoveEnd(this);
    }

    #region Shapes
    public static Character Create(int shapeID) {
        return Create<Character>(shapeID);
    }

    public static T Create<T>(int shapeID) where T : Character {
        T ch = Instantiate(ResourceManager.LoadPrefab("Charactor")).AddComponent<T>();
        ch.SetShape(shapeID);
        return ch;
    }

    /// <summary>
    /// null for an id the shape table lacks.
    /// </summary>
    public static Shape GetShape(int shapeID) {
        if (s_Shapes == null) {
            s_Shapes = new Dictionary<int, Shape>();
            foreach (string line in Resources.Load<TextAsset>("shape").text.Split('\n')) {
                string[] v = line.Trim().Split('\t');
                if (v.Length < 11)
                    continue;
                Shape shape = new Shape();
                shape.row = int.Parse(v[1]);
                shape.col = int.Parse(v[2]);
                shape.ai = int.Parse(v[3]);
                shape.num = int.Parse(v[4]);
                shape.attack = Seconds(v[5]);
                shape.hit = Seconds(v[6]);
                shape.die = Seconds(v[7]);
                shape.sp1 = Seconds(v[8]);
                shape.sp2 = Seconds(v[9]);
                shape.fade = Seconds(v[10]);
                s_Shapes.Add(int.Parse(v[0]), shape);
            }
        }
        Shape ret;
        s_Shapes.TryGetValue(shapeID, out ret);
        return ret;
    }

    static float Seconds(string s) {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    public static int GetShapeNumPerLegion(int shapeID) {
        return GetShape(shapeID).num;
    }

    public static void ClearStatic() {
        s_Shapes = null;
    }

    public void SetShape(int shapeID) {
        this.shapeID = shapeID;
        _CurrShape = GetShape(shapeID);
        Idle();
    }
    #endregion

    #region Facing and moving
    /// <summary>
    /// z follows y, so a character lower on the screen is drawn in front of the ones above it.
    /// </summary>
    public void SetPosition(Vector3 position) {
        position.z = position.y;
        transform.position = position;
    }

    public void SetSpeed(float speed) {
        moveSpeed = _MoveSpeed = speed;
    }

    public void SetWalkAnimeSpeed(float speed) {
        _WalkAnimeSpeed = speed;
    }

    /// <summary>
    /// Faces along direction (a zero vector keeps the facing) and shows the current action's art
    /// for the nearest CAMP_DIRECTION.
    /// </summary>
    public void TurnTo(Vector3 direction) {
        direction.z = 0;
        if (direction.magnitude == 0)
            return;
        _TargetDirection = direction.normalized;
        Play(_Action);
    }

    public void TurnTo(int direction) {
        TurnTo(Direction(direction));
    }

    public virtual void Stop() {
        _Moving = false;
        Idle();
    }

    public virtual void MoveTo(Vector3 position) {
        Vector3 offset = position - transform.position;
        offset.z = 0;
        TurnTo(offset);
        Move(offset);
    }

    public virtual void MoveForward(float distance) {
        Move(_TargetDirection * distance);
    }

    public virtual void MoveForward(Vector3 direction, float distance) {
        TurnTo(direction);
        Move(_TargetDirection * distance);
    }

    /// <summary>
    /// Steps back against the facing without turning.
    /// </summary>
    public virtual void MoveBackward(float distance) {
        Move(-_TargetDirection * distance);
    }

    void Move(Vector3 offset) {
        _TargetPosition = transform.position + offset;
        _TargetPosition.z = 0;
        _Moving = true;
        Walk();
    }
    #endregion

    #region Actions
    public void Idle() { Play(ACTION.IDLE); }
    public void Walk() { Play(ACTION.WALK); }
    public virtual void Attack() { Play(ACTION.ATTACK); }
    public void SP1() { Play(ACTION.SP1); }
    public void SP2() { Play(ACTION.SP2); }

    public void Die() {
        Stop();
        Play(ACTION.DIE);
    }

    public void Hide() { Hide(true); }

    /// <summary>
    /// anime false hides at once, without the hide art.
    /// </summary>
    public void Hide(bool anime) {
        if (anime)
            Play(ACTION.HIDE);
        else
            OnHide();
    }

    public void Show() { Show(true); }

    /// <summary>
    /// Also reactivates a character that disableOnHide deactivated.
    /// </summary>
    public void Show(bool anime) {
        gameObject.SetActive(true);
        _Sprite.enabled = true;
        if (anime)
            Play(ACTION.SHOW);
        else
            OnShow();
    }

    /// <summary>
    /// Plays Charactor/shapeID/action_direction on the Sprite child; the same action in a new facing
    /// only changes the art. The art's events are not here, so Events calls the receivers below at
    /// the shape table's times.
    /// </summary>
    void Play(ACTION action) {
        if (_CurrShape == null || action == ACTION.NONE)
            return;
        AnimationClip anime = ResourceManager.LoadCharactorAnime("Charactor/" + shapeID, action.ToString().ToLower() + "_" + (int)currDirection);
        if (anime == _Anime && action == _Action)
            return;
        _Anime = anime;
        _Sprite.sprite = ResourceManager.LoadSprite(anime.name);
        if (action == _Action)
            return;
        _Action = action;
        if (_Events != null)
            StopCoroutine(_Events);
        _Events = action > ACTION.WALK && gameObject.activeInHierarchy ? StartCoroutine(Events(action)) : null;
    }

    IEnumerator Events(ACTION action) {
        Shape s = _CurrShape;
        while (action == ACTION.ATTACK) {
            yield return new WaitForSeconds(s.hit);
            OnAttack();
            yield return new WaitForSeconds(s.attack - s.hit);
        }
        yield return new WaitForSeconds(action == ACTION.DIE ? s.die : action == ACTION.SP1 ? s.sp1 : action == ACTION.SP2 ? s.sp2 : s.fade);
        // The art has ended, so playing the same action again starts it over.
        _Action = ACTION.NONE;
        if (action == ACTION.DIE)
            OnDie();
        else if (action == ACTION.SP1)
            OnSP1();
        else if (action == ACTION.SP2)
            OnSP2();
        else if (action == ACTION.HIDE)
            OnHide();
        else
            OnShow();
    }

    /// <summary>
    /// The hit of each attack cycle.
    /// </summary>
    public virtual void OnAttack() {
    }

    public void OnDie() {
        if (hideOnDeath)
            Hide();
    }

    public void OnSP1() {
        if (onSP1End != null)
            onSP1End(this);
    }

    public void OnSP2() {
        if (onSP2End != null)
            onSP2End(this);
    }

    public void OnShow() {
        Idle();
    }

    public virtual void OnHide() {
        _Sprite.enabled = false;
        if (disableOnHide)
            gameObject.SetActive(false);
    }
    #endregion
}
