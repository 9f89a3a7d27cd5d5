using UnityEngine;

/// <summary>
/// Moves its Rigidbody2D by impulse when shot and ends the round on touching a fixed nail, or
/// knocks a trophy loose and adds to the count.
/// </summary>
public class Nail_Script : MonoBehaviour {
	
	private GP_Script Gp_Objects;
	private Rigidbody2D rb;
	public float Nailspeed;
	public float TrophieThrust;
	private int total_Trophies;

	void Awake ()
	{ 
		rb = gameObject.GetComponent<Rigidbody2D>();
	}

	//initializing Gameplay Objects
	void Start ()
	{
		Gp_Objects = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GP_Script> ();
	}

	public void Shoot()
	{
		rb.AddForce (Vector2.up * Nailspeed, ForceMode2D.Impulse);
	}

	//if nail hits Obstacle your game will end
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "fixedNail") 
		{
			// Retagging before EndNail means anything checking for "Finish" sees this nail as
			// spent during that call.
			gameObject.transform.tag = "Finish";
			Gp_Objects.EndNail ();

			//if vibration is on
			if (GameManager.Instance.Vibration)
				Handheld.Vibrate ();

			//destorying object
			Destroy (gameObject);
		} 
		else if (col.gameObject.tag == "Trophie") 
		{
			// Untagging first keeps a second nail from scoring the same trophy again.
			col.gameObject.tag = "Untagged";
			col.gameObject.transform.parent = Gp_Objects.DroppingNailsParent.transform;
			// This local hides the nail's own rb field, so the force below lands on the trophy.
			Rigidbody2D rb = col.attachedRigidbody;
			rb.bodyType = RigidbodyType2D.Dynamic;
			rb.AddForce (Vector2.up * TrophieThrust, ForceMode2D.Force);

			//since each trophie will give you 2 trophes
			Gp_Objects.Trophies_Count += 2;
		}
	}
}
