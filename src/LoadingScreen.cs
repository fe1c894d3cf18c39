/*
 * Draws loadingTexture full screen while a scene is loading. Awake sets UINumber to 0 and keeps
 * the object alive across scenes. Update refreshes the flag each frame, and OnGUI uses it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen:MonoBehaviour
{

    public Texture loadingTexture;

    private bool loading = true;
    void Awake(){
		PlayerPrefs.SetInt ("UINumber", 0);
        DontDestroyOnLoad(gameObject);
        
    }
    void Update ()
    {
        if (Application.isLoadingLevel)
        {
            loading = true;
        } else {
            loading = false;
        }
    }

    void OnGUI() {

        if (loading) {
		       
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), loadingTexture, ScaleMode.StretchToFill, true);
			
        }
    }   
}
