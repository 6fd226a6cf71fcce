/*
 * Flies an arrow on a curve: each frame it aims at the target, pitches its nose up by an amount
 * that shrinks as it nears, then steps forward.
 */
using UnityEngine;

public class Bullet_Arrow : Bullet
{
    private static Bullet _Bullet = null;
    private float _DistanceToTarget;

    protected override void Reset()
    {
        base.Reset();
        // Total flight length, used to scale the pitch.
        _DistanceToTarget = Vector3.Distance(_FromPosition, _TargetPosition);
    }
    protected override bool Moving()
    {
        transform.LookAt(_TargetPosition);
        // Pitch is 30 degrees at launch, 15 halfway and 0 at the target.
        float alpha = Mathf.Min(1.0f, Vector3.Distance(transform.position, _TargetPosition) / _DistanceToTarget) * 30.0f;
        transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-alpha, -42f, 42f), 0, 0);

        float dis = Vector3.Distance(transform.position, _TargetPosition);
        if (dis < 0.1f)
        {
            return true;
        }
        else
        {
            // Capping the step at the remaining distance keeps it from overshooting.
            transform.Translate(Vector3.forward * Mathf.Min(moveSpeed * Time.deltaTime, dis));

            return false;
        }
    }

    public void SetRotation(Quaternion rotation)
    {
        Vector3 euler = rotation.eulerAngles;
        euler.y = 0;
        transform.eulerAngles = euler;
    }
}
