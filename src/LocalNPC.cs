/*
 * A scene NPC built on Character. Create instantiates the "Charactor" prefab, adds this component,
 * places it under the "Npc" child of the city scene, and stores the id. Touch sends that id to
 * Lua, arrival turns the NPC to a fixed facing, and hiding deactivates the object. Because the
 * sprite may not be assigned at creation, LateUpdate waits until the "Sprite" child has a sprite
 * and then adds a box collider that matches it, only once.
 */
using UnityEngine;

/// <summary>
/// 场上NPC
/// </summary>
public class LocalNPC : Character
{
    int _NPCID;
    bool _BoxAdd;
	string _luaTouchFun = "LoaclNPCTouch";
    public static LocalNPC Create(int id, string shapeName)
    {
        GameObject obj = ResourceManager.LoadPrefab("Charactor");
        LocalNPC ret = Instantiate(obj).AddComponent<LocalNPC>();
        ret.gameObject.transform.SetParent(fruit.scenceManager.cityScence.transform.FindChild("Npc"));
        ret._NPCID = id;
        return ret;
    }

    public void Destroy()
    {
        Destroy(transform.gameObject);
    }

    protected override void OnArrive()
    {
        base.OnArrive();
        // Arrival is always followed by a turn toward (-5, -3, 0), whatever direction the walk
        // came from.
        TurnTo(new Vector3(-5f, -3f, 0));
    }

    public override void OnHide()
    {
        base.OnHide();
        // Runs base.OnHide first, then deactivates the object, which also stops this LateUpdate.
        gameObject.SetActive(false);
    }

    public void Touch()
    {
        LuaFun.npcTouch.Call(_NPCID);
    }

    void LateUpdate()
    {
        // _BoxAdd makes this run once only, on the first frame the child sprite is non-null.
        if (!_BoxAdd && transform.FindChild("Sprite").GetComponent<SpriteRenderer>().sprite != null)
        {
            Bounds bounds = new Bounds();
            // The default Bounds is a zero-size box at the local origin, so the result spans the
            // sprite bounds together with the origin.
            bounds.Encapsulate(transform.FindChild("Sprite").GetComponent<SpriteRenderer>().sprite.bounds);
            BoxCollider2D collider = gameObject.AddComponent<BoxCollider2D>();
            // The collider is raised by an eighth of its height; for example, a bounds height of 2
            // gives an offset y of 0.25.
            collider.offset = new Vector2(0, bounds.size.y/8f);
            collider.size = bounds.size;
            _BoxAdd = true;
        }
    }
}
