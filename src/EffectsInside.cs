using UnityEngine;

public class EffectsInside : MonoBehaviour {
    public string sortingLayerName = "Effects2";
    public int sortingOrder = 10;

    void Awake()
    {
        // Set in Awake so the renderer uses this layer and order from its first drawn frame.
        GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        GetComponent<Renderer>().sortingOrder = sortingOrder;
    }

    // Use this for initialization
    void Start () {
		
	}

    private void EffectHidden()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
