/*
 * Chicklet enemy: ResetEnemy gives it a name no other active object in the scene has, sets its
 * stats, moves it to height 0.5 and then runs the base reset; its death shows a message.
 */
using UnityEngine;


public class ChickletStateMachine : EnemyStateMachine {

	// Use this for initialization
	void Start () {
		base.Start ();
		
	}

	// Update is called once per frame
	void Update () {
        base.Update ();
	}

	public override void ResetEnemy(){
		string BaseName = "Chicklet";
		string gameObjectName = BaseName;
		// Suffixes start at 2, so with Chicklet and Chicklet_2 present the name becomes
		// Chicklet_3.
		int i = 2;
		while (GameObject.Find (gameObjectName) != null) {
			gameObjectName = BaseName + "_" + i;
			i++;
		}
		enemy.theName = gameObjectName;
		this.gameObject.name = gameObjectName;
		enemy.baseAtk = 1f;
		enemy.baseDef = 2f;
		enemy.magic = 2f;
		enemy.agility = 1f;

		// This component sits on this same object, so x and z stay put and only y changes.
		EnemyStateMachine ESM = this.GetComponent<EnemyStateMachine>();
		Vector3 newPosition = transform.position;
		newPosition.x = ESM.transform.position.x;
		newPosition.y = 0.5f;
		newPosition.z = ESM.transform.position.z;
		transform.position = newPosition;
		base.ResetEnemy ();
	}
	public override void animationDeath(){
		BSM.displayMessage (this.gameObject.GetComponent<EnemyStateMachine> ().enemy.theName + " is Dead");
	}



}
