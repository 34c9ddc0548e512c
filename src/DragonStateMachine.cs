using UnityEngine;

public class DragonStateMachine : EnemyStateMachine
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
    var BaseName = "Dragon";
    var gameObjectName = BaseName;
    var i = 2;

    // The first dragon keeps "Dragon", and later ones get "Dragon_2", "Dragon_3" and so on, the
    // lowest suffix no active object holds.
    while (GameObject.Find(gameObjectName) != null)
    {
      gameObjectName = BaseName + "_" + i;
      i++;
    }

    enemy.theName = gameObjectName;
    // This has to be set before another Dragon resets, or both end up with the same name.
    gameObject.name = gameObjectName;

    enemy.baseAtk = 5;
    enemy.baseDef = 3;
    enemy.magic = 3;
    enemy.agility = 5;

    // REPOSITION ACCORDING TO THEIR GAME OBJECT THEY "LANDED" ON
    var ESM = GetComponent<EnemyStateMachine>();

    Vector3 newPosition = transform.position;

    newPosition.x = ESM.transform.position.x;

    // Only the height changes, to a standing height of 0.5.
    newPosition.y = 0.5f;

    newPosition.z = ESM.transform.position.z;

    transform.position = newPosition;

    base.ResetEnemy();

  }

    public override void animationDeath() {
  		BSM.displayMessage(gameObject.GetComponent<EnemyStateMachine>().enemy.theName + " is Dead");

    }
}
