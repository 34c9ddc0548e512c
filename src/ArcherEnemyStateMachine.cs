/*
 * Archer enemy type: gives each archer a unique scene name and its base stats, then lets the
 * shared reset derive HP and MP from them.
 */
using UnityEngine;

[System.Obsolete]
public class ArcherEnemyStateMachine : EnemyStateMachine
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
        string nameOfEnemy = "Enemy_Archer";

        string tempName = nameOfEnemy;


        int y = 2;
        // Tries Enemy_Archer, then Enemy_Archer_2, Enemy_Archer_3 and so on, until no found object
        // has that name.
        while (GameObject.Find(tempName) != null)
        {
            tempName = nameOfEnemy + "_" + y;
            y++;
        }

        enemy.theName = tempName;
        this.gameObject.name = tempName;

        enemy.baseAtk = 1;
        enemy.baseDef = 2;
        enemy.magic = 3;
        enemy.agility = 4;

        base.ResetEnemy();

    }
}
