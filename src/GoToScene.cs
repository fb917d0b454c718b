using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu buttons call these to load a named scene or quit.
/// </summary>
public class GoToScene : MonoBehaviour {


    public string levelname;
    // Use this for initialization
    void Start () {
        // The cursor is shown again because CameraMain hides it during play.
        Cursor.visible = true;
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void gotoFunction()
    {
        Application.LoadLevel(levelname);
    }

    public void exitGame()
    {
        Application.Quit();
    }

   
}
