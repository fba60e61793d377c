/*
 * Pauses on Escape by showing pauseMenu and setting Time.timeScale to 0; ResumeGame hides it,
 * restores normal time and relocks the cursor, and the exit button wired in Awake quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Preguntas : MonoBehaviour {

    public GameObject pauseMenu;
    public Button exitButton;
    
    private void Awake()
    {
        pauseMenu.SetActive(false);
        exitButton.onClick.AddListener(ExitGame);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pauseMenu.SetActive(true);
            // Zero timeScale halts physics and scaled-time updates while the menu is open.
            Time.timeScale = 0.0f;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    public void ResumeGame()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1.0f;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.Locked;
    }

    void ExitGame()
    {
        Application.Quit();
    }
}
