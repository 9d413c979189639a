using UnityEngine;

/// <summary>
/// Referenced by MailPileScript as checkScript; it has no behaviour of its own.
/// </summary>
public class MailpileCheck : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
