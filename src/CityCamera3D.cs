/*
 * Routes camera input in the city. Dragging over or pressing an object tagged "Gain" sends its
 * CityBuildingHead index to Lua. Clicking a child of an object tagged "Building" selects that
 * parent, and any other click clears the selection by passing null.
 */
using UnityEngine;

public class CityCamera3D : Camera3D {
    public City city;
    protected override void OnDrag(Transform obj, Vector3 pos, Transform hit)
    {
        if(hit.tag == "Gain")
        {
            ResourceGain(hit);
        }
    }

    protected override void OnClick(Transform obj)
    {
        if (obj == null)
            return;
        // Only the direct parent's tag is checked, so a hit deeper than one level below a building
        // counts as a click on empty ground.
        if (obj.transform.parent != null && obj.transform.parent.tag == "Building")
        {
            city.SelectBuilding(obj.transform.parent);
        }
        else
        {
            city.SelectBuilding(null);
        }
    }

    protected override void OnPress(Transform obj)
    {
        if (obj.tag == "Gain")
        {
            ResourceGain(obj);
        }
    }

    void ResourceGain(Transform obj)
    {
        // An object tagged "Gain" that has no CityBuildingHead is ignored.
        CityBuildingHead head = obj.GetComponent<CityBuildingHead>();
        if (head == null)
            return;
        LuaFun.buildingHeadAction.Call(head.index);
        return;
    }
}
