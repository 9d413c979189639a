using UnityEngine;

public class MusicScript : MonoBehaviour
{
    public AudioClip MusicStartClip;
    public AudioClip MusicLoopClip;

    private AudioSource AudioSource;
    // Start is called before the first frame update

    void Start()
    {
        // The intro clip plays once without looping.
        GetComponent<AudioSource>().loop = false;
        AudioSource = GetComponent<AudioSource>();
    
    }

    // Update is called once per frame
    void Update()
    {
        // When the intro ends, the source switches to the loop clip and repeats it.
        if (!AudioSource.isPlaying){
            AudioSource.clip = MusicLoopClip;
            AudioSource.loop = true;
            AudioSource.Play(); 
        }

    }

}
