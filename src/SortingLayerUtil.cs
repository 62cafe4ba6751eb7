using UnityEngine;

/// <summary>
/// Applies the sorting layer and order once, in Start, so changes made later in the inspector have
/// no effect.
/// </summary>
public class SortingLayerUtil : MonoBehaviour {
    public string SortingLayer;
    public int OrderInLayer;

	// Use this for initialization
	void Start () {
        renderer.sortingLayerName = SortingLayer;
        renderer.sortingOrder = OrderInLayer;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
