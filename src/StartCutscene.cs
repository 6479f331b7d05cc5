using UnityEngine;

public class StartCutscene : MonoBehaviour
{
    private PlayerScript player;
    private Animator animToPlay;

    // Start is called before the first frame update
    void Start()
    {
        player = FindFirstObjectByType<PlayerScript>();
        animToPlay = GetComponent<Animator>();
        // The cutscene starts when this object's Animator receives IsInUse at scene start.
        animToPlay.SetBool("IsInUse",true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
