/*
 * Registers every building under buildingList with a Lua function on start, then runs an endless
 * snow cycle: snow off, wait snowInterval, play, wait snowDuration, stop, and repeat. SnowPlay and
 * SnowStop each start the other, and _SnowCoroutine holds whichever one is pending so that Snow
 * can cancel it. When the component is disabled it destroys everything parented under
 * clearOnDisable. Building selection is passed straight on to Lua.
 */
using UnityEngine;
using System.Collections;

public class City : MonoBehaviour {
    public Transform buildingList;
    public FightStage fightStage;
    public HomeStage homeStage;
    public Camera2D camera;
    public Transform clearOnDisable;
    public Transform outUnlock;
    public GameObject snow;
    public float snowDuration;
    public float snowInterval;

    /// <summary>
    /// Holds the pending step of the snow cycle. Snow stops it, so calling Snow directly from
    /// outside halts the cycle until SnowStart runs again.
    /// </summary>
    Coroutine _SnowCoroutine;

	void Start () {
        for (int i = 0; i < buildingList.childCount; i++)
        {
            Transform building = buildingList.GetChild(i);
            // Each child of buildingList must carry a ShareData with at least one int; that first
            // int goes to Lua along with the building's transform.
            LuaFun.buildingSetTransfrom.Call(building.GetComponent<ShareData>().intValue[0], building);
        }
        SnowStart();
	}
	
	void OnDisable() {
        // Destroy is deferred until the end of the frame, so childCount does not shrink during
        // this loop and every child is visited.
        for (int i = 0; i < clearOnDisable.childCount;i++ )
            Destroy(clearOnDisable.GetChild(i).gameObject);
	}

    public void SelectBuilding(Transform building)
    {
        LuaFun.buildingSelect.Call(building);
    }

    IEnumerator SnowStop()
    {
        yield return new WaitForSeconds(snowDuration);
        Snow(false);
        _SnowCoroutine = StartCoroutine(SnowPlay());
    }

    IEnumerator SnowPlay()
    {
        yield return new WaitForSeconds(snowInterval);
        Snow(true);
        _SnowCoroutine = StartCoroutine(SnowStop());
    }

    public void Snow(bool play)
    {
        if(_SnowCoroutine != null)
        {
            StopCoroutine(_SnowCoroutine);
        }
        ParticleSystem[] snowParticles = snow.GetComponentsInChildren<ParticleSystem>();
        if (play)
        {
            for (int i = 0; i < snowParticles.Length; i++)
                snowParticles[i].Play();
        }
        else
        {
            for (int i = 0; i < snowParticles.Length; i++)
                snowParticles[i].Stop();
        }
    }

    public void SnowStart()
    {
        // Stops any running cycle and the particles first, so calling SnowStart again restarts the
        // cycle from its off phase instead of running two cycles at once.
        Snow(false);
        _SnowCoroutine = StartCoroutine(SnowPlay());
    }
}
