/*
 * Warrior enemy that can enter a rage through its effect attack, which raises attack and halves
 * defence. Once it is raging, choosing an action goes through RageAction instead of the base
 * selection. RageAction drops effect attacks and ties melee to the acting column.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Obsolete]
public class WarriorEnemyStateMachine : EnemyStateMachine
{
    /// <summary>
    /// Checked every frame by Update to route CHOOSEACTION to RageAction.
    /// </summary>
    public bool raging;
    public void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Hides the base Update; in every other case it defers to base, so the action, movement and
    /// death handling still run.
    /// </summary>
    public void Update()
    {

        if (raging && this.currentState == TurnState.CHOOSEACTION) {
            RageAction();
        } else {
            base.Update();
        }
    }

    public void Rage()
    {
        raging = true;
        // With baseAtk 1, the first rage raises currentAtk from 1 to 2.
        enemy.currentAtk += enemy.baseAtk;
        // Calling Rage again adds attack again and halves defence again, because raging is never
        // cleared.
        enemy.currentDef = enemy.currentDef / 2;
    }

    public override void activateEffect()
    {
        BSM.displayMessage(enemy.theName + " went into Rage");
        Rage();
    }

    /// <summary>
    /// Mirrors ChooseAction but sets WAITING itself, because the base Update that would do so is
    /// skipped while raging.
    /// </summary>
    public void RageAction()
    {
        HandleTurn myAttack = new HandleTurn();
        myAttack.Attacker = enemy.theName;
        myAttack.Type = "Enemy";
        myAttack.AttackerGameObject = this.gameObject;

        List<GameObject> HeroesInRow = new List<GameObject>();
        for (int i = 0; i < BSM.HeroesInBattle.Count; i++)
        {
            if (BSM.HeroesInBattle[i].transform.position.x == 6)
                HeroesInRow.Add(BSM.HeroesInBattle[i]);
        }

        List<BaseAttack> PossibleAttacks = new List<BaseAttack>();
        

        // In rage, melee is required off the back column and forbidden on it: att.melee must equal
        // inFrontRow.
        bool inFrontRow = false;

        if (BSM.IniativeOrder[0].Chraracter.transform.position.x != 1)
        {
            inFrontRow = true;
        }
        foreach (BaseAttack att in enemy.AttackOptions)
        {
            if (!att.effect) {
                if (att.melee == inFrontRow)
                {
                    // Row attacks are dropped when exactly one hero stands in the hero front row
                    // (x 6), for both attack lists.
                    if (HeroesInRow.Count == 1)
                    {
                        if (att.targets != BaseAttack.Targets.Row)
                        {
                            PossibleAttacks.Add(att);
                        }
                    }
                    else
                    {
                        PossibleAttacks.Add(att);
                    }
                }
            }
            
        }
        foreach (BaseAttack att in enemy.MagicAttacks)
        {
            if (!att.effect) {
                if (att.melee == inFrontRow)
                {
                    if (HeroesInRow.Count == 1)
                    {
                        if (att.targets != BaseAttack.Targets.Row)
                        {
                            PossibleAttacks.Add(att);
                        }
                    }
                    else
                    {
                        PossibleAttacks.Add(att);
                    }
                }
            }
                
        }

        // Melee and row attacks need a hero in the front row.
        if (HeroesInRow.Count == 0)
        {
            PossibleAttacks.RemoveAll(att => att.melee || att.targets == BaseAttack.Targets.Row);
        }
        // With nothing left, for example no melee option off the back column, the turn passes.
        if (PossibleAttacks.Count == 0)
        {
            BSM.ReadyforNextCombantant = true;
            this.currentState = TurnState.WAITING;
            return;
        }
        // The int Random.Range excludes the maximum, giving an index from 0 to Count-1.
        int num = Random.Range(0, PossibleAttacks.Count);
        myAttack.chossenAttack = PossibleAttacks[num];
        if (myAttack.chossenAttack.melee || myAttack.chossenAttack.targets == BaseAttack.Targets.Row)
        {
            myAttack.AttackersTarget = HeroesInRow[Random.Range(0, HeroesInRow.Count)];
        }
        else
        {
            myAttack.AttackersTarget = BSM.HeroesInBattle[Random.Range(0, BSM.HeroesInBattle.Count)];
        }

        // As in ChooseAction, the action is only queued here and is resolved later by
        // TimeForAction.
        BSM.CollectActions(myAttack);
        this.currentState = TurnState.WAITING;
    }

    public override void ResetEnemy()
    {
        string nameOfEnemy = "Enemy_Warrior";

        string tempName = nameOfEnemy;


        int y = 2;
        while (GameObject.Find(tempName) != null)
        {
            tempName = nameOfEnemy + "_" + y;
            y++;
        }

        enemy.theName = tempName;
        this.gameObject.name = tempName;

        // Same base stats as the archer, so the base reset gives 100 HP and 150 MP.
        enemy.baseAtk = 1;
        enemy.baseDef = 2;
        enemy.magic = 3;
        enemy.agility = 4;

        base.ResetEnemy();

    }
}
