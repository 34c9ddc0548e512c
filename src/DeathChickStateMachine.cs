using UnityEngine;

public class DeathChickStateMachine : EnemyStateMachine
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
    var BaseName = "Death Chick";
    var gameObjectName = BaseName;
    var i = 2;

    // Suffixes start at 2. With "Death Chick" and "Death Chick_2" active, this yields "Death
    // Chick_3". Find only sees active objects, and it matches this one too if it already has the
    // name.
    while (GameObject.Find(gameObjectName) != null)
    {
      gameObjectName = BaseName + "_" + i;
      i++;
    }

    enemy.theName = gameObjectName;
    // Renaming the object is what lets the next enemy's Find see this name as taken.
    gameObject.name = gameObjectName;

    enemy.baseAtk = 2;
    enemy.baseDef = 2;
    enemy.magic = 1;
    enemy.agility = 1;

    // REPOSITION ACCORDING TO THEIR GAME OBJECT THEY "LANDED" ON
    var ESM = GetComponent<EnemyStateMachine>();

    Vector3 newPosition = transform.position;

    newPosition.x = ESM.transform.position.x;

    // Standing height is fixed at 0.5, while x and z are kept.
    newPosition.y = 0.5f;

    newPosition.z = ESM.transform.position.z;

    transform.position = newPosition;

    base.ResetEnemy();

  }

    public override void animationDeath() {
  		BSM.displayMessage(gameObject.GetComponent<EnemyStateMachine>().enemy.theName + " is Dead");

    }
}
