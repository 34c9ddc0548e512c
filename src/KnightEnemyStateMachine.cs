/*
 * Knight enemy whose effect is a defensive stance. Activating it adds baseDef to current defence
 * and agility for two rounds, and each newTurn call counts down, removing the bonus when the count
 * reaches zero.
 */
using UnityEngine;

[System.Obsolete]
public class KnightEnemyStateMachine : EnemyStateMachine
{
    /// <summary>
    /// Rounds of stance left; 0 means no bonus is applied.
    /// </summary>
    private int roundsOfDefense;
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
        string nameOfEnemy = "Enemy_Knight";

        string tempName = nameOfEnemy;


        int y = 2;
        while (GameObject.Find(tempName) != null)
        {
            tempName = nameOfEnemy + "_" + y;
            y++;
        }

        enemy.theName = tempName;
        this.gameObject.name = tempName;

        enemy.baseAtk = 1;
        enemy.baseDef = 4;
        enemy.magic = 2;
        enemy.agility = 3;
        roundsOfDefense = 0;

        base.ResetEnemy();

    }

    public override void newTurn()
    {
        if (roundsOfDefense > 0) {
            roundsOfDefense--;
            if (roundsOfDefense == 0)
            {
                deActivateDefense();
            }
        }
    }

    public override void activateEffect() {
        if (roundsOfDefense == 0) {
            BSM.displayMessage(enemy.theName + " went into a defensive stance");
            activateDefense();
        } else {
            BSM.displayMessage(enemy.theName + " continues his defensive stance");
        }
        // Reactivating during a stance only extends the countdown by 2 and does not add the bonus
        // again.
        roundsOfDefense += 2;
    }

    private void activateDefense() {
        // With baseDef 4, defence goes from 4 to 8 and agility from 3 to 7.
        enemy.currentDef += enemy.baseDef;
        enemy.currentAgility += enemy.baseDef;
    }

    private void deActivateDefense() {
        enemy.currentDef -= enemy.baseDef;
        enemy.currentAgility -= enemy.baseDef;
    }
}
