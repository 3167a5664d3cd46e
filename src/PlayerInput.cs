/*
 * Reads the inventory and pause keys, toggles the matching panel and flips a shared pause state
 * that freezes time and stops walking. Each key is ignored while the other key's panel is open, so
 * one panel is not opened over the other.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    public bool Paused = false;
    public GameObject inventory;
    public GameObject PauseScreen;
    public KeyCode InvKey;
    public KeyCode PauseKey;
    public Controller player;

    private void Update()
    {
        if (Input.GetKeyDown(InvKey) && !PauseScreen.activeInHierarchy)
        {
            OpenInventory();
            Pause();
        }

        if (Input.GetKeyDown(PauseKey) && !inventory.activeInHierarchy)
        {
            PauseScreen.SetActive(!PauseScreen.activeInHierarchy);
            Pause();
        }
    }

    public void Pause()
    {
        // Pause is a toggle, so each call must pair with the panel toggle that opened it; a
        // timeScale of 0 freezes scaled time while a panel is up.
        Paused = !Paused;
        if (Paused)
        {
            player.CanWalk = false;
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
            player.CanWalk = true;
        }
    }

    public void OpenInventory()
    {
        inventory.SetActive(!inventory.activeInHierarchy);
    }

    public void Browser(string site)
    {
        Application.OpenURL(site);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
