/*
 * Moves a falling player. Start sets a downward speed of 4, and InvokeRepeating adds 0.5 to that
 * speed every 4 seconds. Each frame, the accelerometer's x is added to a target x clamped to the
 * screen width, and the player moves toward it by at most 0.2. PogodioOblak counts the hits
 * reported by obstacles and shows the total.
 */
using UnityEngine;

public class KontrolaPada : MonoBehaviour {
    public Transform Igrac;
    private float Brzina = -4.0f;
    private float GranicaLevo;
    private float GranicaDesno;
    private float Direction;
    private float Pozicija;
    private int BrojPogodaka = 0;

    public TextMesh PogodakText;
    // Use this for initialization
	void Start () {
        Igrac.GetComponent<Rigidbody>().velocity = new Vector3(0, -4, 0);
        GranicaDesno = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x;
        // Mirrors the right screen edge about x 0.
        GranicaLevo = -GranicaDesno;
        InvokeRepeating("PovecajBrzinu",4,4);
	}

    void PovecajBrzinu()
    {
        Brzina = Brzina - 0.5f;
        Igrac.GetComponent<Rigidbody>().velocity = new Vector3(Igrac.GetComponent<Rigidbody>().velocity.x,Brzina, Igrac.GetComponent<Rigidbody>().velocity.z);
        
    }
	
	// Update is called once per frame
	void Update () {
        

        Direction = Input.acceleration.x;
        Pozicija = Pozicija + Direction;
        Pozicija = Mathf.Clamp(Pozicija, GranicaLevo, GranicaDesno);
       
        Igrac.position = Vector3.MoveTowards(Igrac.position, new Vector3(Pozicija, Igrac.position.y, Igrac.position.z), 0.2f);
        
	}

    public void PogodioOblak(){
        BrojPogodaka++;
        PogodakText.text = BrojPogodaka.ToString();
    }
}
