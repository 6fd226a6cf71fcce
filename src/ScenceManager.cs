/*
 * Switches among the city, fight and world map views by hiding, reshowing or instantiating
 * prefabs. The city instance is built once and afterwards only hidden or reshown. The world map
 * instance is destroyed whenever any of the three names is chosen, and a fresh one is built each
 * time the world map is entered.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScenceManager : MonoBehaviour {

    private City _cityScence;
    private WorldMap _worldMapScence;

    // Use this for initialization
    void Start() {
    }

    void OnDestroy()
    {
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Names other than "city", "fight" or "worldmap" change nothing, and a null name throws on
    /// Equals.
    /// </summary>
    public void Change(string scenceName)
    {
        if (scenceName.Equals("city"))
        {
            if (null != _worldMapScence)
            {
                GameObject.Destroy(_worldMapScence.gameObject);
                _worldMapScence = null;
            }

            // The city prefab loads only on first entry; later entries reactivate the hidden
            // instance.
            if (null == _cityScence)
            {
                LogUtil.GetInstance().WriteGame("<CityLoad> Loading Start!");
                GameObject cityMain = ResourceManager.LoadPrefab("City_Pre_Main");
                _cityScence = GameObject.Instantiate(cityMain).GetComponent<City>();
                LogUtil.GetInstance().WriteGame("<CityLoad> CityMain Inited!");
            }
            else
            {
                _cityScence.gameObject.SetActive(true);
            }
        }
        else if (scenceName.Equals("fight"))
        {
            // Fight keeps the city alive but hidden and drops any world map.
            if (_cityScence)
            {
                _cityScence.gameObject.SetActive(false);
            }

            if (null != _worldMapScence)
            {
                GameObject.Destroy(_worldMapScence.gameObject);
                _worldMapScence = null;
            }
        }
        else if (scenceName.Equals("worldmap"))
        {
            if (_cityScence)
            {
                _cityScence.gameObject.SetActive(false);
            }

            if (null != _worldMapScence)
            {
                GameObject.Destroy(_worldMapScence.gameObject);
                _worldMapScence = null;
            }

            // Because the old world map is destroyed first, entering it twice yields a new
            // instance each time.
            GameObject worldMap = ResourceManager.LoadPrefab("WorldMap");
            _worldMapScence = GameObject.Instantiate(worldMap).GetComponent<WorldMap>();
        }
    }

    public City cityScence
    {
        get
        {
            return _cityScence;
        }
    }

    public WorldMap worldMapScence
    {
        get
        {
            return _worldMapScence;
        }
    }
}
