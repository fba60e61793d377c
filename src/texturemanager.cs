/*
 * Picks the background terrain layer texture for the mode stored under PlayerPrefs key Game, read
 * in Awake and applied in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class texturemanager : MonoBehaviour { 

    public static texturemanager SharedInstance;
    public List<Texture2D> text2d;
    private string dinamica;
    public TerrainLayer lay_fondo;

    void Awake() 
    {
        if (SharedInstance == null) 
        {
            SharedInstance = this;
        } 
        else 
        {
            Debug.LogError("ya hay otro pool en pantalla");
            Destroy(gameObject);
        }

        dinamica = PlayerPrefs.GetString("Game");
        if (text2d == null)
        {
            text2d = new List<Texture2D>();
        }
    }

    void Start() {
        Debug.LogError(dinamica);
        // numeros uses text2d[0], horoscopo text2d[1], and every other mode, such as cristal,
        // story, numerosN or conoce, falls to text2d[2], so the list needs three textures.
        switch(dinamica) {
            case "numeros":
                lay_fondo.diffuseTexture = text2d[0];
                break;
            case "horoscopo":
                lay_fondo.diffuseTexture = text2d[1];
                break;
            default:
                lay_fondo.diffuseTexture = text2d[2];
                break;
        }

    }
}
