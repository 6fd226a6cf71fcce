/*
 * Shows the home army as legions placed on child transforms, which act as slots. SetTroop keeps
 * soldier counts per shape and a running total. Refresh turns the total into a number of legion
 * slots, then splits the slots between shapes by their share of the total. A coroutine then places
 * legions one per frame, with shapes in ascending id order, reusing existing legions of a shape
 * and removing extras.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeStage : MonoBehaviour
{
    private const int NUMPER = 100;
    /// <summary>
    /// The total picks the slot count: the first entry above the total, at index i, gives i − 1
    /// slots. For example, a total of 500 first falls below 601 at index 3, giving 2 slots. Totals
    /// past the last entry give 16.
    /// </summary>
    public int[] MATRIXNUM = new int[] { 0,1, 301, 601, 901, 1501, 3001, 6001, 12001, 25001, 50001, 100001,
    200001, 400001, 600001, 800001, 1000001};
    private List<Legion> _Legions = new List<Legion>();
    /// <summary>
    /// Captured in Awake. Their number caps how many distinct shapes are accepted.
    /// </summary>
    private Transform[] _LegionPos;
    private int _TotalNum;
    private Coroutine _RefreshCoroutine;
    public static float LegionLoadInterval = 0.1f;

    private class ShapeIDSort : IComparer<int>
    {
        int IComparer<int>.Compare(int x, int y)
        {
            return x - y;    
        }
    }

    private class NumSort : IComparer<Troop>
    {
        int IComparer<Troop>.Compare(Troop x, Troop y)
        {
            return x.num - y.num;
        }
    }

    /// <summary>
    /// num is the soldier count, factor the share of slots and matrixNum the legions to show.
    /// </summary>
    private class Troop
    {
        public int num;
        public int matrixNum;
        public float factor;

        public Troop(int num)
        {
            this.num = num;
        }
    }
    /// <summary>
    /// Keyed by ascending shape id. _TroopOrderByNum holds the same Troop objects sorted by
    /// ascending num, so a change to num needs a re-sort.
    /// </summary>
    private SortedDictionary<int, Troop> _Troop = new SortedDictionary<int, Troop>(new ShapeIDSort());
    private List<Troop> _TroopOrderByNum = new List<Troop>();

    void Awake()
    {
        _LegionPos = new Transform[transform.childCount] ;
        for (int i = 0; i < transform.childCount; i++)
        {
            _LegionPos[i] = transform.GetChild(i);
        }

       
    }

    void OnEnable()
    {
        Refresh();
    }

    /// <summary>
    /// Negative counts are ignored, and so is an unchanged count. A new shape is dropped when its
    /// count is 0 or all slots are used. A count of 0 removes the shape's legions and dictionary
    /// entry, but it stays in the sorted list with num 0.
    /// </summary>
    public void SetTroop(int shapeID, int num, bool isRefresh)
    {
        if (num < 0)
        {
            return;
        }

        if (_Troop.ContainsKey(shapeID))
        {
            if (num == _Troop[shapeID].num)
            {
                return;
            }

            _TotalNum -= _Troop[shapeID].num;
            _TotalNum += num;
            _Troop[shapeID].num = num;
            _TroopOrderByNum.Sort(new NumSort());
            if (num == 0)
            {
                ClearLegionByShape(shapeID);
            }
        }
        else
        {
            if (num == 0)
            {
                return;
            }

            if (_Troop.Count >= _LegionPos.Length)
            {
                return;
            }

            _TotalNum += num;
            Troop troop = new Troop(num);
            _Troop.Add(shapeID, troop);
            _TroopOrderByNum.Add(troop);
            _TroopOrderByNum.Sort(new NumSort());
        }

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (isRefresh)
        {
            Refresh();
        }
    }

    public void Refresh()
    {
        if (_Troop.Count == 0 || !gameObject.activeInHierarchy)
        {
            return;
        }

        // The default covers totals beyond the last threshold.
        int matrixNum = MATRIXNUM.Length - 1;
        for (int i = 1; i < MATRIXNUM.Length; i++)
        {
            if (_TotalNum < MATRIXNUM[i])
            {
                matrixNum = i - 1;
                break;
            }
        }
        // Every shape gets at least one slot. For example, three shapes totalling 200 get 3, not
        // 1.
        matrixNum = Mathf.Max(matrixNum, _Troop.Count);
        for (int i = 0; i < _TroopOrderByNum.Count; i++)
        {
            Troop troop = _TroopOrderByNum[i];
            if (troop.num == 0)
            {
                troop.matrixNum = 0;
            }
            else
            {
                // For example, with 3 slots and counts 50, 150 and 300 (total 500), the factors
                // are 0.3, 0.9 and 1.8. The first two get 1 each, and the largest takes the
                // remainder, 3 − 1 − 1 = 1. Zero-count troops sort first with 0 slots, so they
                // subtract nothing.
                troop.factor = (float)matrixNum * troop.num / _TotalNum;
                if (i == _TroopOrderByNum.Count -1)
                {
                    troop.matrixNum = matrixNum;
                    for (int j = 0; j < _TroopOrderByNum.Count - 1; j++)
                    {
                        troop.matrixNum -= _TroopOrderByNum[j].matrixNum;
                    }
                    break;
                }
                // Shares up to 0.05 get no legion, shares up to 1 get one, and larger shares are
                // floored.
                if (troop.factor <= 0.05)
                {
                    troop.matrixNum = 0;
                }
                else if (troop.factor > 0.05 && troop.factor <= 1)
                {
                    troop.matrixNum = 1;
                }
                else if (troop.factor > 1)
                {
                    troop.matrixNum = Mathf.FloorToInt(troop.factor);
                }
            }
        }

        // One placement at a time: a newer refresh replaces the one still running.
        if (_RefreshCoroutine != null)
        {
            StopCoroutine(_RefreshCoroutine);
        }
        _RefreshCoroutine = StartCoroutine(RefreshHomeStage());
    }

    private IEnumerator RefreshHomeStage()
    {
        int index = 0;
        // A copy, since SetTroop may add or remove shapes between frames.
        foreach (KeyValuePair<int, Troop> pair in new List<KeyValuePair<int, Troop>>(_Troop))
        {
            int shapeID = pair.Key;
            int num = pair.Value.num;
            int count = 0;
            List<Legion> legionList = GetLegionByShape(shapeID);
            while (count < pair.Value.matrixNum)
            {
                Legion legion;
                float scale = 1;
                // A share under 1 shows a smaller legion: the full size at 300 or more, two thirds
                // at 100 or more, else one third, rounded up. For example, 20 per legion and a
                // count of 50 give ceil(6.6) = 7.
                if (pair.Value.factor < 1)
                {
                    if (num >= 300)
                    {
                        scale = 1f;
                    }
                    else if (num >= NUMPER)
                    {
                        scale = 0.66f;
                    }
                    else
                    {
                        scale = 0.33f;
                    }
                }
                int realNum = Mathf.CeilToInt(Character.GetShapeNumPerLegion(shapeID) * scale);

                // Existing legions of the shape are reused in list order before new ones are
                // created.
                if (count < legionList.Count)
                {
                    legion = legionList[count];
                    legion.Set(realNum);
                }
                else
                {
                    legion = AddLegion(shapeID, realNum);
                }

                legion.transform.SetParent(_LegionPos[index]);
                legion.transform.localPosition = Vector3.zero;
                legion.TurnTo(new Vector3(272, 140, 0));
                legion.Sort(legion.transform.position);

                index++;
                count++;
                // Waits one frame, so placement is spread one legion per frame.
                yield return 0;
            }
            // Legions of this shape beyond the count just placed are removed.
            DeleteLegionByShape(shapeID, count);
            yield return 0;
        }
    }

    private Legion AddLegion(int shapeID, int num)
    {
        Legion legion = Legion.Create(shapeID, num);
        _Legions.Add(legion);
        return legion;
    }

    private List<Legion> GetLegionByShape(int shapeID)
    {
        List<Legion> list = new List<Legion>();
        for (int i = 0; i < _Legions.Count; i++)
        {
            if (_Legions[i].shapeID == shapeID)
            {
                list.Add(_Legions[i]);
            }
        }

        return list;
    }

    /// <summary>
    /// Keeps the first n legions of the shape in list order, the same order GetLegionByShape
    /// reused. The rest are hidden and destroyed after 1 s. Removal waits until the scan ends so
    /// the indices stay valid.
    /// </summary>
    private void DeleteLegionByShape(int shapeID, int n)
    {
        int count = 0;
        List<Legion> removeList = new List<Legion>();
        for (int i = 0; i < _Legions.Count; i++)
        {
            if (_Legions[i].shapeID == shapeID)
            {
                if (count >= n)
                {
                    _Legions[i].Hide();
                    Destroy(_Legions[i].gameObject, 1f);
                    removeList.Add(_Legions[i]);
                }
                count++;
            }
        }

        for (int i = 0; i < removeList.Count; i++)
        {
            _Legions.Remove(removeList[i]);
        }
    }

    private void ClearLegionByShape(int shapeID)
    {
        // Walking backward keeps RemoveAt from skipping entries.
        for (int i = _Legions.Count - 1; i >= 0; i--)
        {
            if (_Legions[i].shapeID == shapeID)
            {
                _Legions[i].Hide();
                Destroy(_Legions[i].gameObject, 1f);
                _Legions.RemoveAt(i);
            }
        }

        // A placement still running then places no more of the removed shape.
        _Troop[shapeID].matrixNum = 0;
        _Troop.Remove(shapeID);
    }

    public void ShowAll(bool show)
    {
     
        for (int i = 0; i < _Legions.Count; i++)
        {
            if (show)
            {
             
                _Legions[i].Show();
            }
            else
            {
                _Legions[i].Hide(true);
             
            }
        }
        
    }


    /// <summary>
    /// Hides every legion, destroys it after 1 s and empties the list. Troop counts are left as
    /// they are.
    /// </summary>
    private void Clear()
    {
        for (int i = 0; i < _Legions.Count; i++)
        {
            _Legions[i].Hide();
            Destroy(_Legions[i].gameObject, 1f);
        }

        _Legions.Clear();
    }

}
