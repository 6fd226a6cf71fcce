/*
 * Takes text commands and applies them to the legions in its array. Each command splits param on
 * ':' and ','; the first field is the legion index and any further fields are arguments. An
 * out-of-range index is ignored. Float arguments are parsed with the invariant culture, so '.' is
 * always the decimal point. The commands from Attack onward address the legion as a FightLegion.
 */
using UnityEngine;
using System.Globalization;

public class LegionController : MonoBehaviour
{
    public Legion[] legion;

    public void Sort(string param)
    {
        // For example, "2:1.5" and "2,1.5" both split into ["2", "1.5"]. Split always returns at
        // least one element, and a non-numeric index makes int.Parse throw a FormatException.
        string[] strs = param.Split(':', ',');
        if (strs.Length < 1)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        // Sorts around the legion's own transform position. Any extra fields in param are ignored.
        legion[legionIndex].Sort();
    }

    public void TurnTo(string param) {
        string[] strs = param.Split(':', ',');
        // TurnTo needs an index and an integer direction, for example "0:3", which passes
        // direction 3 to Legion.TurnTo(int).
        if (strs.Length < 2)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return; 
        int direction = int.Parse(strs[1]);
        legion[legionIndex].TurnTo(direction);
    }

    public void Walk(string param) {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 1)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        legion[legionIndex].Walk();
    }

    public void Stop(string param) {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 1)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        legion[legionIndex].Stop();
    }

    public void ShowLegion(string param)
    {
        string[] strs = param.Split(':', ',');
        if(strs.Length < 1)
            return;
        int legionIndex = int.Parse(strs[0]);
        if(legionIndex < 0 || legionIndex >= legion.Length)
            return; 
        // Shows the legion at once; the delayed Show overload is not used here.
        legion[legionIndex].Show();
    }

    public void HideLegion(string param)
    {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 1)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        // Hides without changing each member's disableOnHide flag.
        legion[legionIndex].Hide();
    }

    public void Attack(string param) {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 1)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        // The command named Attack calls FightLegion.Watch. The real attack is sent by AttackReal.
        FightLegion f = legion[legionIndex] as FightLegion;
        f.Watch();
    }

    public void AttackOnce(string param)
    {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 1)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        FightLegion f = legion[legionIndex] as FightLegion;
        // Passes on to FightLegion.AttackOnce; any fields after the index are ignored.
        f.AttackOnce();
    }

    public void AttackReal(string param)
    {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 1)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        FightLegion f = legion[legionIndex] as FightLegion;
        // Calls FightLegion.Attack, which is the action that the command named Attack does not
        // send.
        f.Attack();
    }

    public void MoveTo(string param) {
        string[] strs = param.Split(':', ',');
        // Needs an index plus x and y; for example, "0:3.5,-2" moves legion 0 toward (3.5, -2, 0).
        if (strs.Length < 3)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        float x = float.Parse(strs[1], CultureInfo.InvariantCulture);
        float y = float.Parse(strs[2], CultureInfo.InvariantCulture);
        FightLegion f = legion[legionIndex] as FightLegion;
        f.MoveTo(new Vector3(x, y, 0));
    }

    public void MoveBackward(string param) {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 2)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        // Parses the second field as the distance; for example, "1:2.5" moves legion 1 back by
        // 2.5.
        float distance = float.Parse(strs[1], CultureInfo.InvariantCulture);
        FightLegion f = legion[legionIndex] as FightLegion;
        f.MoveBackward(distance);
    }

    public void MoveForward(string param) {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 2)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        float distance = float.Parse(strs[1], CultureInfo.InvariantCulture);
        // Parses the distance the same way and calls MoveForward(float), which is virtual on
        // Legion.
        FightLegion f = legion[legionIndex] as FightLegion;
        f.MoveForward(distance);
    }

    public void Watch(string param) {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 1)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        FightLegion f = legion[legionIndex] as FightLegion;
        f.Watch();
    }

    public void SetMoveSpeed(string param)
    {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 2)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        // For example, "0:1.2" sets the move speed of legion 0 to 1.2.
        float moveSpeed = float.Parse(strs[1], CultureInfo.InvariantCulture);
        FightLegion f = legion[legionIndex] as FightLegion;
        f.SetMoveSpeed(moveSpeed);
    }

    public void RandomMoveSpeed(string param)
    {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 1)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        FightLegion f = legion[legionIndex] as FightLegion;
        // Only the index is read; FightLegion decides the speeds.
        f.RandomMoveSpeed();
    }

    public void RandomDie(string param)
    {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 1)
            return;
        int legionIndex = int.Parse(strs[0]);
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        FightLegion f = legion[legionIndex] as FightLegion;
        // Only the index is read; FightLegion picks which members die.
        f.RandomDie();
    }

    public void RandomDieNormal(string param)
    {
        string[] strs = param.Split(':', ',');
        if (strs.Length < 1)
            return;
        int legionIndex;
        // Unlike the other commands, this one uses TryParse. A bad index logs the parent of the
        // first legion's transform and returns instead of throwing.
        if(!int.TryParse(strs[0], out legionIndex))
        {
            print(legion[0].transform.parent);
            return;
        }
        if (legionIndex < 0 || legionIndex >= legion.Length)
            return;
        FightLegion f = legion[legionIndex] as FightLegion;
        f.RandomDieNormal();
    }
}
