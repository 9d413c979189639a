using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetScript : MonoBehaviour
{
    Scene ResetScene;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // F2 on the keyboard returns to the Splash scene at any time.
        if(Input.GetKeyDown(KeyCode.F2)){
            SceneManager.LoadScene("Splash");
        }
    }

}
