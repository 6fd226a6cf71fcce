using UnityEngine;

/// <summary>
/// An object the city camera's press and drag reach; a subclass says what it does then.
/// </summary>
public class Camera2dDragable : MonoBehaviour
{
}
