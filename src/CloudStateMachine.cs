using UnityEngine;


public class CloudStateMachine : EnemyStateMachine {

	// Use this for initialization
	void Start () {
		base.Start ();
		
	}

	// Update is called once per frame
	void Update () {
        base.Update ();
	}

	/// <summary>
	/// Picks the first free name, "Cloud", then "Cloud_2" and so on. The game object is renamed so
	/// that the next search finds the name taken.
	/// </summary>
	public override void ResetEnemy(){
		string name1 = "Cloud";
		string name2 = name1;
		int i = 2;
		while (GameObject.Find (name2) != null) {
			name2 = name1 + "_" + i;
			i++;
		}
		enemy.theName = name2;
		this.gameObject.name = name2;
		enemy.baseAtk = 1f;
		enemy.baseDef = 1f;
		enemy.magic = 2f;
		enemy.agility = 2f;

		EnemyStateMachine SBSM = this.GetComponent<EnemyStateMachine>();
		Vector3 POSCLONE = transform.position;
		POSCLONE.x = SBSM.transform.position.x;
		// Only the height is forced to 0.5; x and z stay as placed.
		POSCLONE.y = 0.5f;
		POSCLONE.z = SBSM.transform.position.z;
		transform.position = POSCLONE;
		// Stats are set before base.ResetEnemy runs.
		base.ResetEnemy ();
	}
	public override void animationDeath(){
		BSM.displayMessage (this.gameObject.GetComponent<EnemyStateMachine> ().enemy.theName + " is Dead");
	}



}
