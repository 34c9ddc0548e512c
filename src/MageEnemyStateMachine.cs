/*
 * Mage enemy type: gives each mage a unique scene name and its base stats before the shared reset
 * derives HP and MP.
 */
using UnityEngine;

[System.Obsolete]
public class MageEnemyStateMachine : EnemyStateMachine
{
    private void Start()
    {
        base.Start();
    }
    private void Update()
    {
        base.Update();
    }

    public override void ResetEnemy()
    {
        string nameOfEnemy = "Enemy_Mage";

        string tempName = nameOfEnemy;


        int y = 2;
        while (GameObject.Find(tempName) != null)
        {
            tempName = nameOfEnemy + "_" + y;
            y++;
        }

        enemy.theName = tempName;
        this.gameObject.name = tempName;

        // With defence 1 and magic 4, the base reset gives 50 HP and 200 MP.
        enemy.baseAtk = 2;
        enemy.baseDef = 1;
        enemy.magic = 4;
        enemy.agility = 3;

        base.ResetEnemy();

    }
}
