using UnityEngine;

public class DongtaiBody : MonoBehaviour {
	public AudioSource hitSound;
	bool hasHit = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// Only the first hit by an object named exactly "Car" costs 5 seconds. Later hits on this
		// body are ignored.
		if(!hasHit)
		{
			if(collision.gameObject.name == "Car")
			{
				GameData.gameTime -= 5;
				if(GameData.isOnSound)
				{
					hitSound.volume = GameData.soundValue;
					hitSound.Play();
				}
				hasHit = true;
			}
		}
	}
}
