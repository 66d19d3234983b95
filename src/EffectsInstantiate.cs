/*
 * Puts a spawned effect's renderer on the chosen sorting layer and order as soon as the object
 * exists, and destroys the object destroyTime seconds after it starts unless unDestroyCheck is
 * set.
 */
using UnityEngine;

public class EffectsInstantiate : MonoBehaviour {
    public string sortingLayerName = "Effects";
    public int sortingOrder;
    public float destroyTime = 0.6f;
    public bool unDestroyCheck;

    void Awake()
    {
        GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        GetComponent<Renderer>().sortingOrder = sortingOrder;
    }

    // Use this for initialization
    void Start () {
        if (!unDestroyCheck)
        {
            Destroy(gameObject, destroyTime);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
