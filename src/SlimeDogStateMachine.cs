using UnityEngine;

public class SlimeDogStateMachine : EnemyStateMachine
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
    // func to change name of copies (not the prefab, but a cloned copied of it)
    var BaseName = "Slime Dog";
    var gameObjectName = BaseName;
    var i = 2;

    // keep adding underscore + 1 until the cloned enemy has a name not found on the scene
    // based on if gameObject.find is null
    while (GameObject.Find(gameObjectName) != null)
    {
      // Create game object name with slime
      gameObjectName = BaseName + "_" + i;
      i++;
    }

    // If "Slime Dog" is already taken, this dog becomes "Slime Dog_2". Objects that are not active
    // are not found, so their names can be reused.
    enemy.theName = gameObjectName;
    gameObject.name = gameObjectName;

    enemy.baseAtk = 2;
    enemy.baseDef = 1;
    enemy.magic = 1;
    enemy.agility = 1;

    // REPOSITION ACCORDING TO THEIR GAME OBJECT THEY "LANDED" ON
    var ESM = GetComponent<EnemyStateMachine>();

    Vector3 newPosition = transform.position;

    newPosition.x = ESM.transform.position.x;

    // Standing height is 0.5, and x and z are unchanged.
    newPosition.y = 0.5f;

    newPosition.z = ESM.transform.position.z;

    transform.position = newPosition;

    base.ResetEnemy();

}

    public override void animationDeath() {
  		// The message uses the suffixed name, so several dogs can be told apart.
  		BSM.displayMessage(gameObject.GetComponent<EnemyStateMachine>().enemy.theName + " is Dead");
    }
}
