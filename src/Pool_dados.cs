/*
 * Spawns and throws dice for the mode chosen in the menu, read from the PlayerPrefs keys Game and
 * Dados. Start hides the question and option panels, then Creopool shows a board and instantiates
 * prefabs into Listdados. Next, activodados places each die and pushes it with random force and
 * torque, so it must run after Creopool. The other public methods switch between the two question
 * panels or return to the Inicio scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pool_dados : MonoBehaviour {

    /// <summary>
    /// Single active instance; a second copy in the scene logs an error and destroys its own
    /// GameObject.
    /// </summary>
    public static Pool_dados SharedInstance;
    private GameObject prefab;
    private GameObject tmp;
    public GameObject preg_ind;
    public GameObject preg_grup;
    public GameObject ind;
    public GameObject grup;
    public GameObject ver;
    public List<GameObject> Listdados;
    public List<GameObject> Listhoroscopo;
    public List<GameObject> board;
    /// <summary>
    /// Dice count shared by Creopool and activodados; Creopool overwrites the stored value for the
    /// fixed-count modes.
    /// </summary>
    private int amountToPool;

    private string seleccion;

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
    }

    // Use this for initialization
    void Start () 
    {
        seleccion = PlayerPrefs.GetString("Game");
        // A fresh list, so Creopool's appends start at index zero and index i in activodados is
        // the i-th spawned die.
        Listdados = new List<GameObject>();
        // The float is truncated, so a stored 3.0 gives 3 dice and 2.9 would give 2.
        amountToPool = (int) PlayerPrefs.GetFloat("Dados");

        preg_ind.SetActive(false);
        preg_grup.SetActive(false);
        ind.SetActive(false);
        grup.SetActive(false);
        ver.SetActive(false);

        Creopool();
        activodados();
    }

    public void Creopool() {

        // Each case shows at most one of the three boards and adds exactly amountToPool clones to
        // Listdados, which activodados relies on. Listhoroscopo needs at least eight prefabs: 0-5
        // for horoscopo, cristal and story, 6 for numeros, 7 for numerosN and conoce.
        switch(seleccion) {
            case "numeros":
                board[0].SetActive(true);
                board[1].SetActive(false);
                board[2].SetActive(false);

                preg_ind.SetActive(false);
                preg_grup.SetActive(false);
                ind.SetActive(false);
                grup.SetActive(false);
                ver.SetActive(false);

                // Count comes from the Dados preference set in the menu, and every die is a clone
                // of prefab 6.
                for(int i = 0; i < amountToPool ; i++)
                {
                    prefab = Listhoroscopo[6];
                    tmp = Instantiate(prefab);
                    tmp.SetActive(true);
                    Listdados.Add(tmp);   
                }
                break;

            case "horoscopo":
                board[0].SetActive(false);
                board[1].SetActive(false);
                board[2].SetActive(false);

                preg_ind.SetActive(false);
                preg_grup.SetActive(false);
                ind.SetActive(false);
                grup.SetActive(false);
                ver.SetActive(false);

                // Fixed at six, one clone of each of the first six prefabs, whatever Dados holds.
                amountToPool = 6;

                for(int i = 0; i < amountToPool; i++)
                {
                    prefab = Listhoroscopo[i];
                    tmp = Instantiate(prefab);
                    tmp.SetActive(true);
                    Listdados.Add(tmp);   
                }
                break;
            
            case "cristal":
                board[0].SetActive(false);
                board[1].SetActive(true);
                board[2].SetActive(false);

                preg_ind.SetActive(false);
                preg_grup.SetActive(false);
                ind.SetActive(false);
                grup.SetActive(false);
                ver.SetActive(false);

                amountToPool = 6;

                for(int i = 0; i < amountToPool; i++)
                {
                    prefab = Listhoroscopo[i];
                    tmp = Instantiate(prefab);
                    tmp.SetActive(true);
                    Listdados.Add(tmp);   
                }
                break;
    
            case "story":
                board[0].SetActive(false);
                board[1].SetActive(false);
                board[2].SetActive(true);

                preg_ind.SetActive(false);
                preg_grup.SetActive(false);
                ind.SetActive(false);
                grup.SetActive(false);
                ver.SetActive(false);

                amountToPool = 6;

                for(int i = 0; i < amountToPool; i++)
                {
                    prefab = Listhoroscopo[i];
                    tmp = Instantiate(prefab);
                    tmp.SetActive(true);
                    Listdados.Add(tmp);   
                }
                break;
            
            case "numerosN":
                board[0].SetActive(true);
                board[1].SetActive(false);
                board[2].SetActive(false);

                preg_ind.SetActive(false);
                preg_grup.SetActive(false);
                ind.SetActive(false);
                grup.SetActive(false);
                ver.SetActive(false);

                for(int i = 0; i < amountToPool ; i++)
                {
                    prefab = Listhoroscopo[7];
                    tmp = Instantiate(prefab);
                    tmp.SetActive(true);
                    Listdados.Add(tmp);   
                }
                break;  
            
            case "conoce":
                board[0].SetActive(true);
                board[1].SetActive(false);
                board[2].SetActive(false);

                preg_ind.SetActive(false);
                preg_grup.SetActive(false);
                // Only this mode shows ind, grup and ver; its two dice both clone prefab 7.
                ind.SetActive(true);
                grup.SetActive(true);
                ver.SetActive(true);

                amountToPool = 2;

                for(int i = 0; i < amountToPool ; i++)
                {
                    prefab = Listhoroscopo[7];
                    tmp = Instantiate(prefab);
                    tmp.SetActive(true);
                    Listdados.Add(tmp);   
                }
                break;  
        } 
    }


    public void activodados()
    {
        // Loops over amountToPool, so Listdados must already hold that many dice.
        for ( var i = 0; i < amountToPool; i++ ) 
        {

            // Float Range is inclusive, so each die starts at height 1.5 somewhere in the 2.5-17.5
            // square on x and z.
            var xpos = UnityEngine.Random.Range(2.5f,17.5f);
            var zpos = UnityEngine.Random.Range(2.5f,17.5f);
            // Int overloads of Random.Range exclude the maximum: these give 0-359, and the force
            // values below give -150 to 149 sideways and 300 to 599 upward.
            float xmov = UnityEngine.Random.Range(0,360);
            float ymov = UnityEngine.Random.Range(0,360);
            float zmov = UnityEngine.Random.Range(0,360);
            
            float x = UnityEngine.Random.Range(-150,150);
            float y = UnityEngine.Random.Range(300,600);
            float z = UnityEngine.Random.Range(-150,150);

        	Listdados[i].transform.position = new Vector3(xpos, 1.5f, zpos);
            Listdados[i].GetComponent<Rigidbody>().AddForce(x, y, z);
            Listdados[i].GetComponent<Rigidbody>().AddTorque(xmov, ymov, zmov);
        }
    }

    /// <summary>
    /// Shows the individual question panel and hides the group one, so at most one of the two is
    /// visible.
    /// </summary>
    public void preguntas_ind() {
        preg_ind.SetActive(true);
        preg_grup.SetActive(false);
    }

    public void preguntas_grup() {
        preg_ind.SetActive(false);
        preg_grup.SetActive(true);
    }

    /// <summary>
    /// Hides both question panels, returning to the state Start leaves them in.
    /// </summary>
    public void ver_dados() {
        preg_ind.SetActive(false);
        preg_grup.SetActive(false);
    }

    public void goinicio() {
        SceneManager.LoadScene("Inicio");
    }
}
