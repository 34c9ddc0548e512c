using UnityEngine;

public class FoxStateMachine : EnemyStateMachine
{
  // Start is called before the first frame update
  void Start()
  {
    base.Start();
  }

  // Update is called once per frame
  void Update()
  {
    base.Update();
  }
  
  public override void ResetEnemy()
  {
    var BaseName = "Fox";
    var gameObjectName = BaseName;
    var i = 2;

    // Picks the first free name among "Fox", "Fox_2", "Fox_3". Inactive objects are not found, so
    // their names can repeat.
    while (GameObject.Find(gameObjectName) != null)
    {
      gameObjectName = BaseName + "_" + i;
      i++;
    }

    enemy.theName = gameObjectName;
    // The name on the object is what later Find calls check.
    gameObject.name = gameObjectName;

    enemy.baseAtk = 1f;
    enemy.baseDef = 3;
    enemy.magic = 1f;
    enemy.agility = 2f;

    // REPOSITION ACCORDING TO THEIR GAME OBJECT THEY "LANDED" ON
    var ESM = GetComponent<EnemyStateMachine>();

    Vector3 newPosition = transform.position;

    newPosition.x = ESM.transform.position.x;

    // Standing height is 0.5, and x and z stay as they were.
    newPosition.y = 0.5f;

    newPosition.z = ESM.transform.position.z;

    transform.position = newPosition;

    base.ResetEnemy();

  }

    public override void animationDeath() {
  		BSM.displayMessage(gameObject.GetComponent<EnemyStateMachine>().enemy.theName + " is Dead");

    }
}
