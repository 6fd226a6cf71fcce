using UnityEngine;

/// <summary>
/// The world map scene's root; ScenceManager loads it from the "WorldMap" prefab and destroys it
/// when leaving.
/// </summary>
public class WorldMap : MonoBehaviour
{
}
