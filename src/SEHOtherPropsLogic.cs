/*
 * Spawns ship props from a single pooled prefab through GameSpawnManager. PreLoadOtherProps warms
 * the pool in a coroutine on GameInterface by spawning three ships 0.2 s apart and then despawning
 * them all. ActiveShip launches one ship per given path, and RecycleShip is what each ship calls
 * to return itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SEHOtherPropsLogic : SingletonNoMono<SEHOtherPropsLogic>
{
    private const string BASEPATH = "Prefabs/GameScene/Prop/";

    private const string PROP_SHIP = "Ship";

    private bool mIsActiveShip;

    public void PreLoadOtherProps()
    {
        GameInterface.Instance.StartCoroutine(this.DealyPreLoad());
    }

    private IEnumerator DealyPreLoad()
    {
        WaitForSeconds wfs = new WaitForSeconds(0.2f);
        yield return wfs;
        List<GameObject> tempList = new List<GameObject>();
        {
            int i = 0;
            while (i < 3)
            {
                // The ships are held until all three exist, so the pool creates three separate
                // instances instead of reusing one.
                GameObject go = this.SpawnProp(SEHOtherPropsLogic.PROP_SHIP, "Prefabs/GameScene/Prop/Ship");
                if (go != null)
                {
                    tempList.Add(go);
                }
                yield return wfs;
                i++;
            }
        }
        {
            int i = 0;
            int Max = tempList.Count;
            while (i < Max)
            {
                if (tempList[i] != null)
                {
                    this.DespawnProp(tempList[i]);
                }
                i++;
            }
        }
        yield break;
    }

    [HideInInspector]
    public bool pIsActiveShip
    {
        get
        {
            return this.mIsActiveShip;
        }
    }

    public void ActiveShip(List<PointClass> _lstPointClass)
    {
        GameObject go = null;
        {
            SEHOPShip ship;
            int i = 0;
            for (; i < _lstPointClass.Count; i++)
            {
                go = this.SpawnProp(SEHOtherPropsLogic.PROP_SHIP, "Prefabs/GameScene/Prop/Ship");
                if (go != null)
                {
                    // Reuses the SEHOPShip component on a pooled object, or adds it on first use.
                    ship = SEHComponent.AddGetComponent<SEHOPShip>(go.transform);
                    ship.ActiveShip(_lstPointClass[i].ListV3);
                }
            }
        }
    }

    public void RecycleShip(GameObject go)
    {
        this.DespawnProp(go);
    }

    private GameObject SpawnProp(string name, string path)
    {
        // The pool name and the resource path are passed separately; every current caller uses
        // Ship and its path.
        return GameSpawnManager.Instance.SpawnProp(name, path, 1).gameObject;
    }

    private void DespawnProp(GameObject go)
    {
        GameSpawnManager.Instance.DespawnProp(go);
    }
}
