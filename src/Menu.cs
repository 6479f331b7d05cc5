/*
 * Drives the pause menu and the menu buttons. At start it finds the player and fetches the
 * DepthOfField override from the volume profile. CalledMenu toggles between opening and closing.
 * Opening shows the pause panel, disables player input and enables the blur, and closing reverses
 * all three. The remaining methods load scenes, quit, or show and hide the options and credits
 * panels.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    private PlayerScript player;
    public bool IsMenuOpen = false;
    public Volume gameVolume;
    VolumeProfile volumeProfile;
    DepthOfField depthOfField;
    public string sceneToLoad;
    public GameObject pauseMenu;
    public GameObject optionsMenu;
    public GameObject credits;

    void Start()    
    {
        player = FindFirstObjectByType<PlayerScript>();
        volumeProfile = gameVolume.profile;
        // The profile must contain a DepthOfField override, because OpenMenu and CloseMenu use it
        // without a check.
        gameVolume.profile.TryGet(out depthOfField);
    }


    void Update()
    {
        
    }

    public void CalledMenu()
    {
        // IsMenuOpen decides the direction, so every path that closes the menu must also reset it.
        if (IsMenuOpen == false)
        {
            OpenMenu();
            IsMenuOpen = true;
        }
        else
        {
            CloseMenu();
            IsMenuOpen = false;
        }
    }

    void OpenMenu()
    {
        pauseMenu.SetActive(true);
        player.EnableInput(false);
        depthOfField.active=true;
    }
    void CloseMenu()
    {
        pauseMenu.SetActive(false);
        player.EnableInput(true);
        depthOfField.active=false;
    }

    public void ResumeButton() 
    {
        CloseMenu();
        // Resets the flag so the next CalledMenu opens the menu instead of closing it again.
        IsMenuOpen = false;
    }


    public void MenuButton()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void QuitButton()
    {
        // Application.Quit is ignored in the editor, so the print is the only visible result
        // there.
        Application.Quit();
        print("would quit game");
        
    }

    public void Options()
    {
        optionsMenu.SetActive(true);
    }

    public void StartGame()
    {
        // sceneToLoad must name a scene in the build settings.
        SceneManager.LoadScene(sceneToLoad);
    }

    public void CloseOptions()
    {
        optionsMenu.SetActive(false);
    }

    public void OpenCredits()
    {
        credits.SetActive(true);
    }

    public void CloseCredits()
    {
        credits.SetActive(false);
    }
}
