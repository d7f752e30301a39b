/*
 * Scrolls an obstacle left by the shared static brzina each frame. Once it passes x -40, it wraps
 * to x 40 with a new random height. On crossing x -2, it sends PovecajBroj to Kontrola once per
 * pass.
 */
using UnityEngine;

public class KreciSeLevo : MonoBehaviour {
    public static float brzina = 0.04f;
    /// <summary>
    /// Cleared on each wrap so the next pass can score again.
    /// </summary>
    private bool prosao = false;
    // Use this for initialization
    void Start()
    {
        Postavi();

        
       
    }

    void Postavi()
    {
        this.transform.position = new Vector3(this.transform.position.x, Random.Range(-3f, 3f), this.transform.position.z);
    }

    void PromeniPoziciju()
    {
        prosao = false;
        this.transform.position = new Vector3(40, Random.Range(-3f, 3f), this.transform.position.z);
    }


    // Update is called once per frame
    void Update()
    {
        this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(-1000f, this.transform.position.y, this.transform.position.z), brzina);
        if (this.transform.position.x < -40)
        {
            PromeniPoziciju();
        }

        if ((this.transform.position.x < -2)&& !prosao)
        {
            prosao = true;
            GameObject.Find("Kontrola").SendMessage("PovecajBroj");
            
        }



    }
}
