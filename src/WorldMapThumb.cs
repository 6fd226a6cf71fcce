using UnityEngine;

/// <summary>
/// The world map's thumbnail view, which a WorldMapThumbCamera looks at.
/// </summary>
public class WorldMapThumb : MonoBehaviour
{
}
