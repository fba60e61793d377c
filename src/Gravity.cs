/*
 * Drives a timed sequence from seconds elapsed since Awake: zero gravity until 5 s, a text shown
 * from 3 s, a one-time 42-degree tilt at 9 s, then the Inicio scene at 15 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gravity : MonoBehaviour
{
    private float nowtime;

    private bool cammove;
 
    public GameObject _texto;

    private void Awake()
    {
        Physics.gravity = new Vector3(0, 0, 0);
        nowtime = 0;
        cammove = false;
        _texto.SetActive(false);
    }
    private void Update(){

        nowtime += Time.deltaTime;
        
        // The cammove flag keeps the text from reappearing after the tilt.
        if(nowtime > 3 && !cammove){
            _texto.SetActive(true);
        }        
        
        if(nowtime > 5){
            Physics.gravity = new Vector3(0, -9.8f, 0);
        }

        if(nowtime > 9 && !cammove){
            transform.Rotate(42, 0, 0);
            cammove = true;
            _texto.SetActive(false);
        }

        if(nowtime > 15){
            SceneManager.LoadScene("Inicio");
        }
    }

}
