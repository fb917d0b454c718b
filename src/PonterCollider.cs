using UnityEngine;

/// <summary>
/// Disables the pointer collider on the selected node so the aim ray cannot hit the node itself.
/// </summary>
public class PonterCollider : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        gameObject.GetComponent<SphereCollider>().enabled = !transform.parent.GetComponent<EntryScript>().selectedNode;

    }
}
