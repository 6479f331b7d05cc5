/*
 * Plays the ending sequence. Ending activates every grandma object and then, after a delay, sets
 * the "Ending" trigger on the fade animator. ClockTimeGameEnding calls Ending when its state
 * exits.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingScene : MonoBehaviour
{
    [SerializeField] private GameObject[] grandmas;
    public Animator endFade;
    void Start()
    {
        
    }


    void Update()
    {
        
    }

    public void Ending()
    {
        Debug.Log("the end is coming");
        foreach (GameObject grandma in grandmas)
        {
            grandma.SetActive(true);
        }
        StartCoroutine(EndFade());

    }

    IEnumerator EndFade()
    {
        // WaitForSeconds counts scaled time, so the fade waits ten game seconds.
        yield return new WaitForSeconds(10);
        endFade.SetTrigger("Ending");
    }

    public void LoadMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }




}
