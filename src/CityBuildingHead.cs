/*
 * A draggable head marker whose index CityCamera3D sends to Lua when the marker is touched.
 */
using UnityEngine;

public class CityBuildingHead : Camera2dDragable
{
    public int index;
    public int type;
}
