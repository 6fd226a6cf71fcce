using UnityEngine;

/// <summary>
/// The camera over the world map's thumbnail; IsCanMoved tells whether the view may be dragged.
/// </summary>
public class WorldMapThumbCamera : Camera2D
{
	public WorldMapThumb m_pWorldMapThumb;
	public bool IsCanMoved;
}
