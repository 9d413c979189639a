using UnityEngine;

/// <summary>
/// Sits on a bin and receives 2D trigger contacts from letters.
/// </summary>
public class BinAnimationScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D letter){

        if(letter.tag == "X"){
            
        }

    }
}
