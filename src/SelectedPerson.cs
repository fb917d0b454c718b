using UnityEngine;

/// <summary>
/// Empty behaviour with an unused trigger handler.
/// </summary>
public class SelectedPerson : MonoBehaviour
{

	private int randomIDnumber;
	private string[] randomIDstring;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerStay(Collider other)
	{

	
	}



}
