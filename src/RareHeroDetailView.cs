using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Has no behaviour; Start and Update are empty.
/// </summary>
public class RareHeroDetailView : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
