/*
 * Keeps one shared instance holding a string Amount; the first instance registers itself and
 * clears the value, and any later copy destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Resultado_manager : MonoBehaviour { 

    public static Resultado_manager SharedInstance;
    private string amount;
    
    public string Amount
    {
        get { return amount; }
        set { amount = value; }
    }

    void Awake() 
    {
        if (SharedInstance == null) 
        {
            SharedInstance = this;
            amount = null;
        } 
        else 
        {
            Destroy(gameObject);
        }
    }

}
