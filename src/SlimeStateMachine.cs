using UnityEngine;

/// <summary>
/// Marked obsolete, so the compiler warns wherever this class is used.
/// </summary>
[System.Obsolete]
public class SlimeStateMachine : EnemyStateMachine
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
    var BaseName = "Slime";
    var gameObjectName = BaseName;
    var i = 2;

    // keep adding underscore + 1 until the cloned enemy has a name not found on the scene
    // based on if gameObject.find is null
    while (GameObject.Find(gameObjectName) != null)
    {
      gameObjectName = BaseName + "_" + i;
      i++;
    }

    // theName matches the object name, and the death message uses it.
    enemy.theName = gameObjectName;
    gameObject.name = gameObjectName;

    enemy.baseAtk = 1;
    enemy.baseDef = 1;
    enemy.magic = 1;
    enemy.agility = 1;

    // REPOSITION ACCORDING TO THEIR GAME OBJECT THEY "LANDED" ON
    var ESM = GetComponent<EnemyStateMachine>();

    Vector3 newPosition = transform.position;

    newPosition.x = ESM.transform.position.x;

    // Standing height is fixed at 0.5, and x and z are kept.
    newPosition.y = 0.5f;

    newPosition.z = ESM.transform.position.z;

    transform.position = newPosition;

    // Called after the name, stats and position are set.
    base.ResetEnemy();

  }

    public override void animationDeath() {
  		BSM.displayMessage(gameObject.GetComponent<EnemyStateMachine>().enemy.theName + " is Dead");

    }
}
