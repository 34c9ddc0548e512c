using UnityEngine;

public class SlimeCatStateMachine : EnemyStateMachine
{
    // Start is called before the first frame update
    void Start()
    {
        // This runs before the selector is hidden, so this Start has the last say on the selector.
        base.Start();
        // Turn off the selector here - Issue was created because the selector wasn't turned off when random chosen
        selector.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

    public override void ResetEnemy()
    {
        // func to change name of copies (not the prefab, but a cloned copied of it)
        var BaseName = "Slime_Cat";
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

        // theName carries the same unique name, and animationDeath shows it in the death message.
        enemy.theName = gameObjectName;
        gameObject.name = gameObjectName;

        enemy.baseAtk = 1;
        enemy.baseDef = 1;
        enemy.magic = 1;
        enemy.agility = 2;

        // REPOSITION ACCORDING TO THEIR GAME OBJECT THEY "LANDED" ON
        var ESM = GetComponent<EnemyStateMachine>();

        Vector3 newPosition = transform.position;

        newPosition.x = ESM.transform.position.x;

        // Height is fixed at 0.5, and x and z are kept from the current position.
        newPosition.y = 0.5f;

        newPosition.z = ESM.transform.position.z;

        transform.position = newPosition;

        // Called last, after the name, stats and position are set.
        base.ResetEnemy();


}

    public override void animationDeath()
    {
        BSM.displayMessage(gameObject.GetComponent<EnemyStateMachine>().enemy.theName + " is Dead");

    }

}
