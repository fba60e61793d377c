/*
 * Menu actions that store the chosen mode under PlayerPrefs key Game and the dice count under
 * Dados, then load Board_story, where Pool_dados and texturemanager read both keys back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scenemanager : MonoBehaviour { 

    [SerializeField] private Slider dicesSlider;
    [SerializeField] private Text _text;
    [SerializeField] private Text _text2;

    [SerializeField] private string seleccion;

    private void Start() {
        // Resets the count to 2 on each menu load, so the number modes throw two dice unless
        // savedices runs.
        PlayerPrefs.SetFloat("Dados", 2);
    }

    public void savedices() {
        // Stores the raw float, while the labels show it cast to int, the same truncation
        // Pool_dados applies.
        PlayerPrefs.SetFloat("Dados", dicesSlider.value);
        _text.text = $" {(int) dicesSlider.value} ";
        _text2.text = $" {(int) dicesSlider.value} ";
    }

    public void lanzardados()
    {
        // No Dados write here, so this mode and lanzardadosN use the slider value or the default
        // of 2.
        seleccion = "numeros";
        PlayerPrefs.SetString("Game", seleccion);
        SceneManager.LoadScene("Board_story");
    }

    public void Horoscopo()
    {
        seleccion = "horoscopo";
        PlayerPrefs.SetString("Game", seleccion);
        // Pool_dados also fixes this mode at six dice, so this value matches rather than decides
        // the count.
        PlayerPrefs.SetFloat("Dados", 6);
        SceneManager.LoadScene("Board_story");     
    }

    public void BolaCristal()
    {
        seleccion = "cristal";
        PlayerPrefs.SetString("Game", seleccion);
        PlayerPrefs.SetFloat("Dados", 6);
        SceneManager.LoadScene("Board_story");
    }

    public void autoconocimiento()
    {
        seleccion = "conoce";
        PlayerPrefs.SetString("Game", seleccion);
        PlayerPrefs.SetFloat("Dados", 2);
        SceneManager.LoadScene("Board_story");
    }

    public void StoryTeller()
    {
        seleccion = "story";
        PlayerPrefs.SetString("Game", seleccion);
        PlayerPrefs.SetFloat("Dados", 6);
        SceneManager.LoadScene("Board_story");
    }

    public void lanzardadosN()
    {
        seleccion = "numerosN";
        PlayerPrefs.SetString("Game", seleccion);
        SceneManager.LoadScene("Board_story");
    }

    public void ExitGame()
    {
        Application.Quit();
    }

}
