/*
 * Lock marker on a planet that turns toward the object named Camera each frame. Once the player's
 * stars plus bought hammers reach the smallest stars_req among that planet's missions, it moves to
 * x -1000 and stops updating. Owning the all-planets product removes every lock. Owning one
 * planet's product only moves that lock aside, while its updates keep running.
 */
using System.Linq;
using UnityEngine;

public class PlanetLocker : MonoBehaviour
{
    private bool _checkPassed;
    private GameObject _camera;
    private bool _lockExists = true;

    void Update()
    {
        if (!_lockExists)
        { 
            return;
        }

        // Searched by name each frame until found; the look-at starts on a later frame.
        if (_camera == null)
        {
            _camera = GameObject.Find("Camera");
        }
        else
        {
            transform.LookAt(_camera.transform.position);   
        }

        // Set only once the all-planets product is owned.
        if (_checkPassed)
        {
            return;
        }

        GameProgress gameProgress = GamePlay.GameProgress;
        if (gameProgress == null)
        {
            return;
        }

        // Example: 12 stars and 3 hammers give 15; with missions needing 10, 20 and 30 the minimum
        // is 10, so the lock is removed.
        int stars = gameProgress.GetTotalStars() + GamePlay.BoughtHammers;
        PlanetType planet = transform.parent.GetComponent<ButtonSelectPlanet>().PlanetType;

        // Stays int.MaxValue when the planet has no missions, so stars alone then never unlock it.
        int minStarCountForBuyPlanet = int.MaxValue;
        foreach (XmlMission missionSettings in GameSettings.settings.system.mission_list.Where(x => x.planet == planet))
        {
            if (minStarCountForBuyPlanet > missionSettings.stars_req)
            {
                minStarCountForBuyPlanet = missionSettings.stars_req;
            }
        }

        if (PlayerPrefs.GetInt(StoreProducts.AllPlanets.ToString()) == 1)
        {
            minStarCountForBuyPlanet = 0;
        }

        // Clearing _lockExists makes every later Update return at once.
        if (stars >= minStarCountForBuyPlanet)
        {
            _lockExists = false;
            transform.position = new Vector3(-1000f, 0f, 0f);
        }
        else
        {
            // A bought single planet has its lock moved aside, but _lockExists stays true, so the
            // look-at and this check repeat every frame.
            if (PlayerPrefs.GetInt(StoreProducts.RedPlanet.ToString()) == 1 && planet == PlanetType.Planet2Red)
            {
                transform.position = new Vector3(-1000f, 0f, 0f);
            }
            else if (PlayerPrefs.GetInt(StoreProducts.BrownPlanet.ToString()) == 1 && planet == PlanetType.Planet3Brown)
            {
                transform.position = new Vector3(-1000f, 0f, 0f);
            }
            else if (PlayerPrefs.GetInt(StoreProducts.BlackPlanet.ToString()) == 1 && planet == PlanetType.Planet4Black)
            {
                transform.position = new Vector3(-1000f, 0f, 0f);
            }
        }

        if (PlayerPrefs.GetInt(StoreProducts.AllPlanets.ToString()) == 1)
        {
            _lockExists = false;
            _checkPassed = true;
        }
    }
}
