using UnityEngine;

/// <summary>
/// Data holder for a gym item: name, description, cost, stat bonuses and energy. It has no
/// behaviour.
/// </summary>
public class item : MonoBehaviour {
    public string nazwa;
    [TextArea(3,10)]
    public string opis;
    public int koszt;
    public float chest;
    public float arms;
    public float abs;
    public float rzezba;
    public float back;
    public float legs;
    public float masa;
    public int energia;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
