/*
 * Reassigns the serialized controller to the Animator on this object every frame, in edit mode as
 * well as in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimatorSetter : MonoBehaviour {
    public RuntimeAnimatorController animator;

    private Animator _Animator;

    private void Start() {
        _Animator = GetComponent<Animator>();
    }

    private void Update() {
        _Animator.runtimeAnimatorController = animator;
    }
}
