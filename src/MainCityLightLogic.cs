/*
 * Registers itself with RCUILogic on Start so other code can toggle its GameObject.
 */
using UnityEngine;

public class MainCityLightLogic : MonoBehaviour {

	// Use this for initialization
	void Start () {
        SingletonNoMono<RCUILogic>.Instance.pMainCityLightLogic = this;
	}

    public void Active(bool value)
    {
        gameObject.SetActive(value);
    }
}
