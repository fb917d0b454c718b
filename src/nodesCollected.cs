/*
 * Shows how many objects tagged "Node" are left by subtracting the shared static
 * EntryScript.Collected count from the number found at start.
 */
using UnityEngine;
using UnityEngine.UI;
public class nodesCollected : MonoBehaviour {

    public int nodesCollectedint = 0;
    public int totalNodes = 0;
    public GameObject[] nodes;
    public int nodecount;

	// Use this for initialization
	void Start () {
        // A static field keeps its value across scene loads, so it is reset here.
        EntryScript.Collected = 0;
        nodes = GameObject.FindGameObjectsWithTag("Node");
        totalNodes = nodes.Length;
	}
	
	// Update is called once per frame
	void Update () {
        // With 5 nodes and Collected at 2, the text reads "3 NODES REMAINING".
        nodecount = totalNodes - EntryScript.Collected;
        GetComponent<Text>().text =  nodecount.ToString() +  " NODES REMAINING";
	
	}
}
