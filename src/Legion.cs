/*
 * Groups Characters into one formation. Awake gathers the child Characters that already exist, Set
 * replaces or resizes the members with newly created ones, Sort lays them out as a grid and
 * SortLine as a single rank, and the remaining methods pass an action on to every member. The
 * first member is the reference for the whole group: its shape gives the grid size and the member
 * cap, its targetDirection is the legion's direction, and only it receives the onMoveEnd callback.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 军团
/// 由多个人物组成
/// </summary>
public class Legion : MonoBehaviour {
    /// <summary>
    /// 整体阵型运动时受到矩阵尺寸的限制
    /// 这里将矩阵尺寸定义成一个静态变量
    /// 防止多个Legion挤在一起
    /// </summary>
    public static float[] MatrixSize = new float[] { 1f, 1f };

    /// <summary>
    /// When set, Start places the members in a grid around the legion's own position.
    /// </summary>
    public bool sortOnStart;
    /// <summary>
    /// A zero component means the static MatrixSize value is used for that axis.
    /// </summary>
    public Vector2 overrideMatrixSize;
    /// <summary>
    /// A zero component means the first member's shape row or col count is used.
    /// </summary>
    public Vector2 overrideMatrix;

    protected ArrayList _Legion;
    /// <summary>
    /// Cache of rows × cols from the first member's shape; 0 means not yet computed.
    /// Set&lt;T&gt;(num) does not reset it.
    /// </summary>
    int _MaxNum;
    int _ShapeID;
    public int shapeID { get { return _ShapeID; } }

    public int Count { get { return _Legion.Count; } }
    /// <summary>
    /// Example: a shape with 3 rows and 4 cols gives 12. An empty legion returns 0 without filling
    /// the cache.
    /// </summary>
    public int maxNum {
        get {
            if (_Legion.Count == 0)
                return 0;
            if (_MaxNum == 0)
                _MaxNum = LegionGet(0).currShape.row * LegionGet(0).currShape.col;
            return _MaxNum;
        }
    }

    public Vector3 direction { get { if (_Legion.Count == 0) return Vector3.zero;  return LegionGet(0).targetDirection; } }
    public int defaultDirection = -1;

    /// <summary>
    /// Returns null for an out-of-range index instead of throwing.
    /// </summary>
    Character LegionGet(int index) {
        if (index < 0 || index >= _Legion.Count)
            return null;
        return (Character)_Legion[index];
    }

    protected virtual void Awake() {
        if (_Legion == null)
            _Legion = new ArrayList();
        Character[] chs = GetComponentsInChildren<Character>();
        if (chs.Length != 0) {
            // The legion's shapeID is taken from the first child Character found. Later children
            // are not checked against it.
            _ShapeID = chs[0].shapeID;
            for (int i = 0; i < chs.Length; i++)
                _Legion.Add(chs[i]);
            // -1 marks "no default direction", in which case the members face the fixed vector (5,
            // 2.5, 0).
            if (defaultDirection != -1)
                TurnTo(defaultDirection);
            else
                TurnTo(new Vector3(5f, 2.5f, 0));
        }
    }

    protected virtual void Start() {
        if (sortOnStart)
            Sort();
    }

    #region  Legion管理
    public void Set<T>(int shapeID, int num) where T : Character {
        // Does nothing when the shape and the count already match, so existing members are kept.
        if (_ShapeID == shapeID && _Legion != null && _Legion.Count == num)
            return;
        // The old members go as Set(num) removes them: hidden, then destroyed a second later.
        for (int i = 0; _Legion != null && i < _Legion.Count; i++) {
            LegionGet(i).Hide();
            Destroy(LegionGet(i).gameObject, 1f);
        }
        _Legion = new ArrayList();
        _ShapeID = shapeID;
        for (int i = 0; i < num; i++) {
			Character ch = Character.Create<T>(shapeID);
            ch.gameObject.name = "Shape_" + shapeID + "_" + (i + 1);
            ch.transform.SetParent(transform);
            _Legion.Add(ch);
            if (i == 0) {
                _MaxNum = ch.currShape.row * ch.currShape.col;
                // After the first member is created, num is capped at rows × cols. For example, a
                // 2×3 shape asked for 10 members creates only 6.
                num = Mathf.Min(_MaxNum, num);
            }
        }
    }

    /// <summary>
    /// num小于实际数量时会从末尾移除
    /// </summary>
    public void Set<T>(int num) where T : Character {
        // A num of 0 is ignored, so this overload never empties the legion. When growing, it does
        // not cap the count at maxNum.
        if (_Legion == null || num == _Legion.Count || num == 0)
            return;
        if (num < _Legion.Count) {
            // The loop removes from the end, highest index first, so RemoveAt never shifts an
            // entry that has not been visited yet.
            for (int i = _Legion.Count - 1; i > num - 1; i--) {
                LegionGet(i).Hide();
                Destroy(LegionGet(i).gameObject, 1f);
                _Legion.RemoveAt(i);
            }
        }
        else if (num > _Legion.Count) {
            for (int i = _Legion.Count; i < num; i++) {
                Character ch = Character.Create<T>(shapeID);
                // Numbering continues from the current count, so new names follow the existing
                // ones.
                ch.gameObject.name = "Shape_" + shapeID + "_" + (i + 1);
                ch.transform.SetParent(transform);
                _Legion.Add(ch);
            }
        }
    }

    public void Set(int num) {
        Set<Character>(num);
    }

    public static Legion Create(int shapeID, int num) {
        return Create<Legion>(shapeID, num);
    }

    public static T Create<T>(int shapeID, int num) where T : Legion {
        T legion = new GameObject("Legion").AddComponent<T>();
        // The exact type is compared, so any other subclass is returned with no members.
        if (typeof(T) == typeof(Legion))
            legion.Set<Character>(shapeID, num);
        else if (typeof(T) == typeof(FightLegion))
            legion.Set<FightCharacter>(shapeID, num);
        return legion;
    }
    #endregion

    #region  Legion转向和定位
    public void Sort(Vector3 centerPos) {
        if (_Legion.Count == 0)
            return;
        Character ch = LegionGet(0);
        Character.Shape shape = ch.currShape;
        // 方阵行列
        int row = (int)(overrideMatrix.x == 0 ? shape.row : overrideMatrix.x);
        // Members fill along the row axis first: index i goes to column i % row and rank i / row.
        // Ranks beyond col keep extending backwards.
        int col = (int)(overrideMatrix.y == 0 ? shape.col : overrideMatrix.y);
        // 根据矩阵行列计算单位间隔
        float xSpace = (overrideMatrixSize.x == 0 ? Legion.MatrixSize[0] : overrideMatrixSize.x) / row;
        // Example: MatrixSize 1×1 with a 2×2 shape gives xSpace 0.5 and ySpace 0.5.
        float ySpace = (overrideMatrixSize.y == 0 ? Legion.MatrixSize[1] : overrideMatrixSize.y) / col;
        // 单位朝向的逆方向，即行方向
        Vector3 dir = -(Quaternion.AngleAxis(74, Vector3.right) * Quaternion.AngleAxis(90, Vector3.forward) * ch.targetDirection);
        // 方阵只受X,Y轴偏转影响
        dir.z = 0;
        dir = dir.normalized;
        for (int i = 0; i < _Legion.Count; i++) {
            // 单位Row Col
            int c = i % row;
            int r = i / row;
            // 根据间隔求出每一个单位的左下角位置
            Vector2 offset = new Vector2();
            offset.x = c * xSpace + xSpace / 2;
            offset.y = r * ySpace + ySpace / 2;
            // 计算每个单位中心的世界位置
            Vector3 pos = new Vector3();
            // 根据行方向求出每行位置
            pos = centerPos + offset.x * dir;
            // 根据列方向求出每列位置
            pos -= offset.y * ch.targetDirection.normalized;
            // 从中心偏移行列数
            pos -= (overrideMatrixSize.x == 0 ? Legion.MatrixSize[0] : overrideMatrixSize.x) / 2 * dir;
            // Traced with the 2×2 example: i=0 lands at center − 0.25·dir, i=1 at center +
            // 0.25·dir, and i=2 at center − 0.25·dir − 0.5·facing. The first rank sits on
            // centerPos, is centred sideways, and later ranks fall in behind it.
            pos += ySpace / 2 * ch.targetDirection.normalized;
            // 设置人物位置
            LegionGet(i).SetPosition(pos);
        }
    }

    public void Sort() {
        Sort(transform.position);
    }

    public void SortLine(Vector3 centerPos) {
        SortLine(centerPos, 1f);
    }

    public void SortLine(Vector3 centerPos, float spaceRatio) {
        if (_Legion.Count == 0)
            return;
        Character ch = LegionGet(0);
        Character.Shape shape = ch.currShape;
        // The override fields are not used here. The spacing comes from the static width plus 0.4,
        // divided by the shape's row count.
        float space = (Legion.MatrixSize[0] + 0.4f) / shape.row;
        Vector3 dir = -(Quaternion.AngleAxis(74, Vector3.right) * Quaternion.AngleAxis(90, Vector3.forward) * ch.targetDirection);
        for (int i = 0; i < _Legion.Count; i++) {
            // sign is +1 for even i and −1 for odd i, so members alternate to either side of the
            // centre.
            float sign = (i + 1) % 2 * 2 - 1;
            // With an even count, the slots are ±0.5, ±1.5 … × 2·space; with an odd count, i=0
            // sits on the centre and the next ones go to −1, +1, −2 … × 2·space. spaceRatio scales
            // every offset.
            if (_Legion.Count % 2 == 0)
                LegionGet(i).SetPosition(centerPos + sign * dir * (i / 2 + 0.5f) * space * 2 * spaceRatio);
            else
                LegionGet(i).SetPosition(centerPos + sign * dir * ((i + 1) / 2) * space * 2 * spaceRatio);
        }
    }

    public void TurnTo(Vector3 direction) {
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).TurnTo(direction);
    }
    public void TurnTo(int direction) {
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).TurnTo(direction);
    }
    #endregion

    #region Legion动作
    public void SetScale(float scale) {
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).transform.localScale = new Vector3(scale, scale, 1);
    }
    public void MoveForward(Vector3 direction, float distance) {
        if (_Legion.Count == 0)
            return;
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).MoveForward(direction, distance);
        // The callback is attached only to the first member, after every member has started
        // moving.
        LegionGet(0).onMoveEnd = OnMoveEnd;
    }

    public virtual void MoveForward(float distance) {
        if (_Legion.Count == 0)
            return;
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).MoveForward(distance);
        LegionGet(0).onMoveEnd = OnMoveEnd;
    }
    public virtual void MoveBackward(float distance) {
        if (_Legion.Count == 0)
            return;
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).MoveBackward(distance);
        LegionGet(0).onMoveEnd = OnMoveEnd;
    }
    public virtual void MoveTo(Vector3 pos) {
        if (_Legion.Count == 0)
            return;
        // The vector is measured from the first member only, and every member moves by that same
        // vector, so the formation keeps its shape.
        Vector3 direction = pos - LegionGet(0).transform.position;
        direction.z = 0;
        float distance = direction.magnitude;
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).MoveForward(direction, distance);
        LegionGet(0).onMoveEnd = OnMoveEnd;
    }

    public void Attack() {
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).Attack();
    }
    public void Stop() {
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).Stop();
    }
    public void Hide() {
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).Hide();
    }
    public void Hide(bool disableOnHide) {
        for (int i = 0; i < _Legion.Count; i++)
        {
            // The flag is set on each member before it hides, so Hide can read it.
            LegionGet(i).disableOnHide = disableOnHide;
            LegionGet(i).Hide();
        }
    }
    public void Show() {
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).Show();
    }
    public void Show(float delay) {
        // A delay of 0 shows the members at once. Otherwise the whole object is deactivated, then
        // ShowByDelay reactivates it and shows the members.
        if(delay == 0)
        {
            Show();
            return;
        }
        gameObject.SetActive(false);
        Invoke("ShowByDelay", delay);
    }
    void ShowByDelay()
    {
        gameObject.SetActive(true);
        Show();
    }
    public void Walk() {
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).Walk();
    }
    public void Die() {
        for (int i = 0; i < _Legion.Count; i++)
            LegionGet(i).Die();
    }
    #endregion

    /// <summary>
    /// Receives the move-end callback from the first member; its body is empty.
    /// </summary>
    public void OnMoveEnd(Character character)
    {

    }

}
