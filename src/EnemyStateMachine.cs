/*
 * Runs one enemy through a turn-based battle as a per-frame state machine that works with a shared
 * BattleStateMachine looked up in Start. On CHOOSEACTION it picks a random allowed attack and
 * target and queues a HandleTurn through BSM.CollectActions. On ACTION a coroutine resolves the
 * entry at the head of BSM.PerformList: it walks to melee targets, rolls hits and damage, walks
 * back, dequeues the entry and hands control back to BSM. TakeDamage lowers HP, or raises it for
 * negative amounts, and switches to DEAD at zero. Update then removes the enemy from the BSM lists
 * once, retargets pending actions and may swap a living back-column character forward. Subclasses
 * set names and stats in ResetEnemy and fill in the virtual effect, turn and animation hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[System.Obsolete]
public class EnemyStateMachine : MonoBehaviour
{
    /// <summary>
    /// Set in Start by looking up the object named BattleManager; every method here that reads or
    /// changes the shared battle lists needs Start to have run first.
    /// </summary>
    public BattleStateMachine BSM;

    /// <summary>
    /// Stat block that subclasses fill in; ResetEnemy copies its base values into the current ones
    /// and derives HP and MP from them.
    /// </summary>
    public BaseEnemy enemy;

    /// <summary>
    /// PROCESSING and WAITING are idle states; CHOOSEACTION and ACTION each trigger work in Update,
    /// and DEAD triggers cleanup that runs only once.
    /// </summary>
    public enum TurnState
    {
        PROCESSING,
        CHOOSEACTION,
        WAITING,
        ACTION,
        DEAD
    }
    /// <summary>
    /// Changed here by Update, TakeDamage and TimeForAction; the DEAD handling also reads it on
    /// other enemies through IniativeOrder.
    /// </summary>
    public TurnState currentState;

   

    /// <summary>
    /// World units per second for MoveTowardTarget; at 10, a 3-unit walk takes about 0.3 seconds.
    /// </summary>
    private float animSpeed = 10f;

    /// <summary>
    /// Home slot captured in Start; melee attacks walk back here, and MoveToFront replaces it when
    /// a character is pulled forward into a new slot.
    /// </summary>
    private Vector3 startposition;
    /// <summary>
    /// Keeps a single TimeForAction running while Update starts a new one every frame in ACTION.
    /// </summary>
    private bool actionStarted = false;


    /// <summary>
    /// Read by TimeForAction to place melee moves and by DoDamage as the one hero that
    /// single-target attacks roll against and damage.
    /// </summary>
    public GameObject TargettoAttack;

    /// <summary>
    /// Hidden in Start and again when the enemy dies.
    /// </summary>
    public GameObject selector;
    /// <summary>
    /// Cleared at the end of the DEAD handling, so that handling runs only once while the state
    /// stays DEAD.
    /// </summary>
    private bool alive = true;
    /// <summary>
    /// Set while scanning for a living character behind this one after death, and cleared once the
    /// swap coroutine has been started.
    /// </summary>
    public bool someoneBehind;

    // Initialization
    protected void Start()
    {
        // Starts idle; ChooseAction only runs once currentState has been moved to CHOOSEACTION.
        currentState = TurnState.PROCESSING;
        selector.SetActive(false);
        // GameObject.Find returns null when no active object has this name, and GetComponent on
        // null then throws.
        BSM = GameObject.Find("BattleManager").GetComponent<BattleStateMachine>();
        // Captured before any movement, so this is the slot the enemy returns to after a melee
        // attack.
        startposition = transform.position;

        selector.SetActive(false);
    }

    

    // Update Function
    protected void Update()
    {
        // Runs once per frame; PROCESSING and WAITING do nothing and wait for the state to be
        // changed.
        switch (currentState) {
            case TurnState.PROCESSING:
            break;
            case TurnState.CHOOSEACTION:
                // ChooseAction runs once, and the switch to WAITING keeps it from running again on
                // the next frame. This also happens when ChooseAction passed the turn without
                // queuing anything.
                ChooseAction();
                currentState = TurnState.WAITING;
            break;
            case TurnState.WAITING:
            //idle state
            break;
            case TurnState.ACTION:
                // A new coroutine is started on every frame while the state stays ACTION. The
                // actionStarted guard makes these extra coroutines end at once, and TimeForAction
                // leaves ACTION when it is done.
                StartCoroutine(TimeForAction());
            break;
            case TurnState.DEAD:
                    if (!alive) {
                        return;
                    }
                    // The enemy is retagged and removed from EnemiesInBattle first, so the
                    // retargeting below can only pick one of the remaining enemies.
                    this.gameObject.tag = "DeadEnemy";
                    BSM.EnemiesInBattle.Remove(this.gameObject);
                    selector.SetActive(false);
                    // With no enemies left there is nothing to retarget to, so PerformList is left
                    // untouched.
                    if (BSM.EnemiesInBattle.Count > 0) {
                        for (int i = 0; i < BSM.PerformList.Count; i++) {
                            if (BSM.PerformList[i].AttackerGameObject == this.gameObject) {
                                BSM.PerformList.Remove(BSM.PerformList[i]);
                                // Removing an entry shifts the next one into slot i, so i steps
                                // back to check that entry; continue skips the target check for
                                // the removed action.
                                i--;
                                continue;
                            }
                            if (BSM.PerformList[i].AttackersTarget == this.gameObject) {
                                // Queued actions aimed at this enemy are sent to a random
                                // remaining enemy. The int form excludes the upper bound, so every
                                // index it returns is valid.
                                BSM.PerformList[i].AttackersTarget = BSM.EnemiesInBattle[Random.RandomRange(0, BSM.EnemiesInBattle.Count)];
                            }
                        }
                    }
                    this.animationDeath();
                    
                    // Looks for a living enemy or hero in the same lane (equal z) at x 1, the back
                    // column behind a front slot.
                    for (int i = 0; i < BSM.IniativeOrder.Count; i++) {
                        if (BSM.IniativeOrder[i].Chraracter.transform.position.z == startposition.z && BSM.IniativeOrder[i].Chraracter.transform.position.x == 1) {
                            if (BSM.IniativeOrder[i].HE == BattleStateMachine.IniativePlacement.Type.ENEMY && BSM.IniativeOrder[i].Chraracter.GetComponent<EnemyStateMachine>().currentState != EnemyStateMachine.TurnState.DEAD) {
                                    someoneBehind = true;
                            } else if (BSM.IniativeOrder[i].HE == BattleStateMachine.IniativePlacement.Type.HERO && BSM.IniativeOrder[i].Chraracter.GetComponent<HeroStateMachine>().currentState != HeroStateMachine.TurnState.DEAD) {
                                someoneBehind = true; 
                            }
                        }
                    }
                    // Only an enemy that started in the front column (x 3) pulls a survivor
                    // forward. The swap runs as a coroutine, so the rest of this block still
                    // finishes in the same frame.
                    if (startposition.x == 3 && someoneBehind) {
                        StartCoroutine(Movement());
                        someoneBehind = false;
                    }
                    // StartCoroutine runs Movement up to its first yield at once. So when the swap
                    // was started, every character and BSM are already disabled here, and BSM only
                    // acts on CHECKALIVE once the swap re-enables it.
                    BSM.EnemyButtons();
                    alive = false;
                    BSM.battleState = BattleStateMachine.PerformAction.CHECKALIVE;
                    BSM.cleanIniativeOrder();
                break;
            default:
            break;
            
        }
    }

    protected void UpdateProgressBar() {
    }

    /// <summary>
    /// Builds a HandleTurn for this enemy and queues it with BSM, picking both the attack and the
    /// target at random from what the current positions allow.
    /// </summary>
    public void ChooseAction() {
        HandleTurn myAttack = new HandleTurn();
        myAttack.Attacker = enemy.theName;
        myAttack.Type = "Enemy";
        myAttack.AttackerGameObject = this.gameObject;

        // Heroes standing at x 6 form the hero front row, the only heroes that melee and row
        // attacks may target.
        List<GameObject> HeroesInRow = new List<GameObject>();
        for (int i = 0; i < BSM.HeroesInBattle.Count; i++) {
            if (BSM.HeroesInBattle[i].transform.position.x == 6)
                HeroesInRow.Add(BSM.HeroesInBattle[i]);
        }
        List<BaseAttack> PossibleAttacks = new List<BaseAttack>();
        foreach(BaseAttack att in enemy.AttackOptions) {
            // When the combatant at the head of IniativeOrder stands in the back column (x 1),
            // only non-melee options are offered.
            if (BSM.IniativeOrder[0].Chraracter.transform.position.x == 1) {
                if (!att.melee) {
                    PossibleAttacks.Add(att);
                }
            } else {
                PossibleAttacks.Add(att);
            }
        }
        foreach(BaseAttack att in enemy.MagicAttacks) {
            if (BSM.IniativeOrder[0].Chraracter.transform.position.x == 1) {
                if (!att.melee) {
                    PossibleAttacks.Add(att);
                }
            } else {
                // Away from the back column, row-targeting magic is dropped when exactly one hero
                // stands in the front row; plain attack options get no such filter.
                if (HeroesInRow.Count == 1) {
                    if (att.targets != BaseAttack.Targets.Row) {
                        PossibleAttacks.Add(att);
                    }
                } else {
                    PossibleAttacks.Add(att);
                }
            }
        }

        // Melee and row attacks may only target the hero front row, so with that row empty they
        // are left out.
        if (HeroesInRow.Count == 0) {
            PossibleAttacks.RemoveAll(att => att.melee || att.targets == BaseAttack.Targets.Row);
        }
        // With no attack left, the enemy lets its turn pass.
        if (PossibleAttacks.Count == 0) {
            BSM.ReadyforNextCombantant = true;
            return;
        }
        // The int Random.Range excludes the maximum, so num runs from 0 to Count-1; with three
        // options it is 0, 1 or 2.
        int num = Random.Range(0, PossibleAttacks.Count);
        myAttack.chossenAttack = PossibleAttacks[num];
        // Melee and row picks always find a front-row hero here, because the empty-row case
        // removed them above.
        if (myAttack.chossenAttack.melee || myAttack.chossenAttack.targets == BaseAttack.Targets.Row) {
            myAttack.AttackersTarget = HeroesInRow[Random.Range(0, HeroesInRow.Count)];
        } else {
            myAttack.AttackersTarget = BSM.HeroesInBattle[Random.Range(0, BSM.HeroesInBattle.Count)];
        }
        // Only queued here; TimeForAction later resolves whatever entry sits at PerformList[0].
        BSM.CollectActions(myAttack);
    }




    /// <summary>
    /// Swaps this dead front enemy with the living character behind it. It first freezes every
    /// character in IniativeOrder and BSM, then steps this enemy aside and back, and walks the back
    /// character forward into this enemy's slot. Finally it moves this enemy into the vacated back
    /// slot and unfreezes everyone. Disabling a component stops its Update calls but not its
    /// running coroutines, which is why the walks still complete.
    /// </summary>
    protected IEnumerator Movement() {
        for (int i = 0; i < BSM.IniativeOrder.Count; i++) {
            if (BSM.IniativeOrder[i].HE == BattleStateMachine.IniativePlacement.Type.ENEMY) {
                BSM.IniativeOrder[i].Chraracter.GetComponent<EnemyStateMachine>().enabled = false;
            } else {
                BSM.IniativeOrder[i].Chraracter.GetComponent<HeroStateMachine>().enabled = false;
            }
        }
        BSM.enabled = false;
        // Yielding on a nested StartCoroutine waits for that walk to finish before the next step
        // begins.
        yield return StartCoroutine(MoveToBack());
        for (int i = 0; i < BSM.IniativeOrder.Count; i++) {
            // Same lane and back-column test as in the DEAD handling; the matching character is
            // walked to startposition, the front slot this enemy left.
            if (BSM.IniativeOrder[i].Chraracter.transform.position.z == startposition.z && BSM.IniativeOrder[i].Chraracter.transform.position.x == 1) {
                // The front slot's x and z are used with the mover's own height, and
                // startposition.y is restored afterwards so this enemy's later moves keep its own
                // height.
                var tempy = startposition.y;
                BSM.IniativeOrder[i].Chraracter.GetComponent<EnemyStateMachine>().enabled = false;
                startposition.y = BSM.IniativeOrder[i].Chraracter.transform.position.y;
                yield return StartCoroutine(BSM.IniativeOrder[i].Chraracter.GetComponent<EnemyStateMachine>().MoveToFront(startposition));
                BSM.IniativeOrder[i].Chraracter.GetComponent<EnemyStateMachine>().enabled = false;
                startposition.y = tempy;
            }
        }
        yield return StartCoroutine(MoveintoRow());
        for (int i = 0; i < BSM.IniativeOrder.Count; i++) {
            if (BSM.IniativeOrder[i].HE == BattleStateMachine.IniativePlacement.Type.ENEMY) {
                BSM.IniativeOrder[i].Chraracter.GetComponent<EnemyStateMachine>().enabled = true;
            } else {
                BSM.IniativeOrder[i].Chraracter.GetComponent<HeroStateMachine>().enabled = true;
            }
        }
        BSM.enabled = true;

        
    }


    

    /// <summary>
    /// Moves 2 units sideways out of the lane, toward larger z when in lane z 6 and toward smaller
    /// z otherwise. It then moves 2 back in x and pauses 0.5 s after each leg. Example: from (3, y,
    /// 6) it goes to (3, y, 8), then to (1, y, 8).
    /// </summary>
    protected IEnumerator MoveToBack() {
        float sideStep = 0;
        if (startposition.z == 6) {
            sideStep = 2;
        } else {
            sideStep = -2;
        }
        Vector3 BackSide = new Vector3(startposition.x - 2, startposition.y, startposition.z + sideStep);
        Vector3 FrontSide = new Vector3(startposition.x, startposition.y, startposition.z + sideStep);
        animationMoveToSide();
        while (MoveTowardTarget(FrontSide)) {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);

        animationMoveToBack();
        while (MoveTowardTarget(BackSide)) {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

    }

    /// <summary>
    /// Last leg of the swap, from the side lane back into the original lane at x-2, for example
    /// from (1, y, 8) to (1, y, 6); startposition itself is left unchanged.
    /// </summary>
    public IEnumerator MoveintoRow() {

        Vector3 BackPosition = new Vector3(startposition.x - 2, startposition.y, startposition.z);
        animationMoveToRow();
        while (MoveTowardTarget(BackPosition)) {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Walks to the given slot and then takes the reached position as its new startposition, so
    /// later melee attacks return there.
    /// </summary>
    public IEnumerator MoveToFront(Vector3 FrontPosition) {

        animationMoveToFront();
        while (MoveTowardTarget(FrontPosition)) {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        startposition = transform.position;
    }


    /// <summary>
    /// Resolves the action at the head of BSM.PerformList. For melee it walks up to the target; it
    /// then waits 0.5 s and applies damage unless the attack is an effect. It plays the matching
    /// animation hook, walking back for melee, then dequeues the action and hands control back to
    /// BSM.
    /// </summary>
    protected IEnumerator TimeForAction() {
        if(actionStarted) {
            yield break;
        }
        actionStarted = true;


        // Row melee goes to the fixed point (4.5, y, 4.5); single-target melee stops 1.5 units
        // short of the target in x, in the target's lane.
        if (BSM.PerformList[0].chossenAttack.melee) {
            Vector3 targetPosition;
            if (BSM.PerformList[0].chossenAttack.targets == BaseAttack.Targets.Row) {
                targetPosition = new Vector3(4.5f, startposition.y, 4.5f);
            } else {
                targetPosition = new Vector3(TargettoAttack.transform.position.x - 1.5f, startposition.y, TargettoAttack.transform.position.z);
            }
            
            
            animationMoveToAttack();

            while (MoveTowardTarget(targetPosition)) {
                yield return null;
            }
        } else {
            // Only attacks flagged as effects that are neither melee, magic nor heal trigger
            // activateEffect, which subclasses override.
            if (!(BSM.PerformList[0].chossenAttack.magic || BSM.PerformList[0].chossenAttack.heal) && BSM.PerformList[0].chossenAttack.effect) {
                activateEffect();
            }
        }

        yield return new WaitForSeconds(0.5f);

        // Effect attacks skip the damage roll entirely.
        if (!BSM.PerformList[0].chossenAttack.effect)
        {
            DoDamage();
        }

        Vector3 FirstPosition = startposition;
        if (BSM.PerformList[0].chossenAttack.melee) {
            animationMoveBackFromAttack();
            this.animationMelee();
            while (MoveTowardTarget(FirstPosition)) {
                yield return null;
            }
        } else if (BSM.PerformList[0].chossenAttack.magic) {
            this.animationSpell();
        } else if (BSM.PerformList[0].chossenAttack.heal) {
            this.animationHeal();
        } else if (BSM.PerformList[0].chossenAttack.effect) {
            this.animationEffect();
        } else {
            this.animationRanged();
        }

        // Removed only after DoDamage and the animations, because both of them read
        // PerformList[0].
        BSM.PerformList.RemoveAt(0);
        // Once the battle has ended, it stays WIN or LOSE.
        if (BSM.battleState != BattleStateMachine.PerformAction.WIN && BSM.battleState != BattleStateMachine.PerformAction.LOSE)
            BSM.battleState = BattleStateMachine.PerformAction.WAIT;

        actionStarted = false;

        // ReadyforNextCombantant lets BSM move on, and returning to PROCESSING stops Update from
        // restarting this coroutine.
        BSM.ReadyforNextCombantant = true;

        currentState = TurnState.PROCESSING;
    }


    /// <summary>
    /// Moves one frame's step toward target, at most animSpeed * deltaTime and never past it, and
    /// returns true while the target is not yet reached. A while loop over it with yield return
    /// null therefore walks until arrival. Unity's Vector3 inequality uses a small tolerance, so
    /// arrival is detected despite float rounding.
    /// </summary>
    protected bool MoveTowardTarget(Vector3 target) {
        return target != (transform.position = Vector3.MoveTowards(transform.position, target, animSpeed * Time.deltaTime));
    }

    /// <summary>
    /// Makes one damage roll for the head PerformList action and applies it to the targets that the
    /// attack kind selects. Each hero gets its own hit check, and hits and misses are reported
    /// through BSM.displayMessage.
    /// </summary>
    protected void DoDamage() {
        float defaultcalc = 0f;
        if (BSM.PerformList[0].chossenAttack.melee) {
            defaultcalc = enemy.currentAtk;
        } else if (BSM.PerformList[0].chossenAttack.magic) {
            defaultcalc = enemy.currentMagic;
        } else {
            defaultcalc = enemy.currentAtk;
        }

        // Base stat plus a float roll from 1 to attackDamage, then truncated toward zero. For
        // example, currentAtk 1 with a roll of 6.7 gives 7.7, which becomes 7.
        float calc_damage = defaultcalc + Random.Range(1f, BSM.PerformList[0].chossenAttack.attackDamage);

        if (BSM.PerformList[0].chossenAttack.heal) {
            // Heals are negated so that TakeDamage's subtraction raises HP; a heal of 7 becomes
            // -7.
            calc_damage = -((int)calc_damage);
        } else {
            calc_damage = (int)calc_damage;
        }





        if (BSM.PerformList[0].chossenAttack.heal) {
            // Heals go to enemies only, either all of them or those in the enemy front column at x
            // 3; other heal target kinds apply nothing.
            if (BSM.PerformList[0].chossenAttack.targets == BaseAttack.Targets.All) {
                foreach(GameObject go in BSM.EnemiesInBattle) {
                    go.GetComponent<EnemyStateMachine>().TakeDamage(calc_damage);
                }
                BSM.displayMessage(BSM.PerformList[0].Attacker + " Healed all allies for " + -(int)calc_damage + " with " + BSM.PerformList[0].chossenAttack.attackName);
            } else if (BSM.PerformList[0].chossenAttack.targets == BaseAttack.Targets.Row){
                foreach(GameObject go in BSM.EnemiesInBattle) {
                    if (go.transform.position.x == 3) {
                        go.GetComponent<EnemyStateMachine>().TakeDamage(calc_damage);
                    }
                }
                BSM.displayMessage(BSM.PerformList[0].Attacker + " healed the front row of Allies for " + (-(int)calc_damage) + " with " + BSM.PerformList[0].chossenAttack.attackName);
            }
        } else {

            List<string> missed = new List<string>();

            if (BSM.PerformList[0].chossenAttack.targets == BaseAttack.Targets.All) {
                
                // Each hero is checked separately, so one action can hit some heroes and miss
                // others, and every hit uses the same damage value.
                foreach(GameObject go in BSM.HeroesInBattle) {
                        if (successfulHit(BSM.PerformList[0].AttackerGameObject.GetComponent<EnemyStateMachine>().enemy, go.GetComponent<HeroStateMachine>().hero, BSM.PerformList[0].chossenAttack)) {
                            go.GetComponent<HeroStateMachine>().TakeDamage(calc_damage);
                        } else {
                            missed.Add(go.GetComponent<HeroStateMachine>().hero.theName);
                        }
                }

                string BSMString = "";
                BSMString = BSM.PerformList[0].Attacker + " attacked all Heroes with " + BSM.PerformList[0].chossenAttack.attackName + " for " + (int)calc_damage + " Damage";
                if (missed.Count > 0) {
                    BSMString += ", but missed: ";
                    // Joins the names in English style, with commas between all but the last two
                    // and " and " before the last; three names give "A, B and C", two give "A and
                    // B".
                    for (int i = 0; i < missed.Count; i++) {
                        BSMString += missed[i];
                        if (i <= missed.Count - 3) {
                            BSMString += ", ";
                        } else if (i == missed.Count - 2) {
                            BSMString += " and ";
                        }

                    }
                }
                BSMString += ".";
                BSM.displayMessage(BSMString);
            } else if (BSM.PerformList[0].chossenAttack.targets == BaseAttack.Targets.Row) {
                foreach(GameObject go in BSM.HeroesInBattle) {
                    // Row attacks hit every hero in the hero front row, x 6.
                    if (go.transform.position.x == 6) {
                        if (successfulHit(BSM.PerformList[0].AttackerGameObject.GetComponent<EnemyStateMachine>().enemy, go.GetComponent<HeroStateMachine>().hero, BSM.PerformList[0].chossenAttack)) {
                            go.GetComponent<HeroStateMachine>().TakeDamage(calc_damage);
                        } else {
                            missed.Add(go.GetComponent<HeroStateMachine>().hero.theName);
                        }
                    }
                }

                string BSMString = "";
                BSMString = BSM.PerformList[0].Attacker + " attacked the front row of enemies with " + BSM.PerformList[0].chossenAttack.attackName + " for " + (int)calc_damage + " Damage";
                if (missed.Count > 0) {
                    BSMString += ", but missed: ";
                    for (int i = 0; i < missed.Count; i++) {
                        BSMString += missed[i];
                        if (i <= missed.Count - 3) {
                            BSMString += ", ";
                        } else if (i == missed.Count - 2) {
                            BSMString += " and ";
                        }

                    }
                }
                BSMString += ".";
                BSM.displayMessage(BSMString);
            } else if (BSM.PerformList[0].chossenAttack.targets == BaseAttack.Targets.Column) {
                foreach (GameObject go in BSM.HeroesInBattle) {
                    // Column attacks hit every hero sharing the chosen target's z lane, front and
                    // back.
                    if (go.transform.position.z == BSM.PerformList[0].AttackersTarget.GetComponent<HeroStateMachine>().transform.position.z) {
                        if (successfulHit(BSM.PerformList[0].AttackerGameObject.GetComponent<EnemyStateMachine>().enemy, go.GetComponent<HeroStateMachine>().hero, BSM.PerformList[0].chossenAttack)) {
                            go.GetComponent<HeroStateMachine>().TakeDamage(calc_damage);
                        } else {
                            missed.Add(go.GetComponent<HeroStateMachine>().hero.theName);
                        }
                    }
                }

                string BSMString = "";
                BSMString = BSM.PerformList[0].Attacker + " attacked " + BSM.PerformList[0].AttackersTarget.GetComponent<HeroStateMachine>().hero.theName + "'s column of heroes with " + BSM.PerformList[0].chossenAttack.attackName + " for " + (int)calc_damage + " Damage";
                if (missed.Count > 0) {
                    BSMString += ", but missed: ";
                    for (int i = 0; i < missed.Count; i++) {
                        BSMString += missed[i];
                        if (i <= missed.Count - 3) {
                            BSMString += ", ";
                        } else if (i == missed.Count - 2) {
                            BSMString += " and ";
                        }

                    }
                }
                BSMString += ".";
                BSM.displayMessage(BSMString);
            } else {

                // Single-target attacks roll against and damage TargettoAttack.
                if (successfulHit(BSM.PerformList[0].AttackerGameObject.GetComponent<EnemyStateMachine>().enemy, TargettoAttack.GetComponent<HeroStateMachine>().hero, BSM.PerformList[0].chossenAttack)) {
                    TargettoAttack.GetComponent<HeroStateMachine>().TakeDamage(calc_damage);
                    BSM.displayMessage(BSM.PerformList[0].Attacker + " attacked " + BSM.PerformList[0].AttackersTarget.GetComponent<HeroStateMachine>().hero.theName + " with " + BSM.PerformList[0].chossenAttack.attackName + " for " + (int)calc_damage + " Damage");
                } else {
                    BSM.displayMessage(BSM.PerformList[0].Attacker + " missed " + BSM.PerformList[0].AttackersTarget.GetComponent<HeroStateMachine>().hero.theName + " with " + BSM.PerformList[0].chossenAttack.attackName);
                }
            }

            for (int i = 0; i < missed.Count; i++) {
                missed.RemoveAt(0);
            }
            missed.Clear();
        }

    }

    /// <summary>
    /// Positive amounts are damage and negative amounts heal, and HP is clamped afterwards. At or
    /// below 0 the enemy dies, a result above 0 but at most 1 is raised to 1, and heals stop at
    /// baseHP. Example: 5 HP taking 4.5 leaves 0.5, which becomes 1; 95 of 100 HP healed by 10
    /// stops at 100.
    /// </summary>
    public void TakeDamage(float damageAmount) { //this function is used from the hero to deduct the current health while keeping the base health as it is for reference
        enemy.currentHP -= damageAmount;
        if (damageAmount >= 0) {
            this.animationTakeDamage();
        } else {
            this.animationHealed();
        }
        if (enemy.currentHP <= 0) {
            enemy.currentHP = 0;
            // Setting DEAD lets the next Update do the list removal and the row swap.
            currentState = TurnState.DEAD;
            BSM.cleanIniativeOrder();
        } else if (enemy.currentHP <= 1) {
            enemy.currentHP = 1;

        } else if (enemy.currentHP > enemy.baseHP) {
            enemy.currentHP = enemy.baseHP;
        }


    }

    /// <summary>
    /// Hook called by TimeForAction for non-melee effect attacks; empty here and overridden by
    /// subclasses such as the Knight and Warrior.
    /// </summary>
    public virtual void activateEffect() {

    }

    /// <summary>
    /// Copies base stats into the current ones and derives the pools: max HP is 50 per defence
    /// point and max MP is 50 per magic point, both starting full. Defence 2 gives 100 HP.
    /// Subclasses set their base stats first and then call this.
    /// </summary>
    public virtual void ResetEnemy() {
        enemy.currentAtk = enemy.baseAtk;
        enemy.currentDef = enemy.baseDef;
        enemy.currentMagic = enemy.magic;
        enemy.currentAgility = enemy.agility;

        enemy.baseHP = enemy.currentDef*50;
        enemy.currentHP = enemy.baseHP;
        enemy.baseMP = enemy.magic*50;
        enemy.currentMP = enemy.baseMP;
    }

    /// <summary>
    /// Per-turn hook, empty here; the Knight overrides it to count down its stance.
    /// </summary>
    public virtual void newTurn() {
        
    }

    /// <summary>
    /// Opposed roll: attacker stat plus 1 to 19 against defender stat plus 1 to 19, since the int
    /// Random.Range excludes 20. Only a strictly higher total hits, so ties miss; for example,
    /// magic 4 + 10 against agility 3 + 11 misses. Melee pits currentAtk against currentDef, and
    /// every other kind pits currentMagic against currentAgility. The kind is read from
    /// PerformList[0] rather than from ba.
    /// </summary>
    public bool successfulHit(BaseEnemy be, BaseHero bh, BaseAttack ba) {
        bool calc_hit = false;

        if (BSM.PerformList[0].chossenAttack.melee) {
            float effort = Random.Range(1, 20) + be.currentAtk;
            float defense = Random.Range(1, 20) + bh.currentDef;

            calc_hit = (effort > defense);
        } else if (BSM.PerformList[0].chossenAttack.magic) {
            float effort = Random.Range(1, 20) + be.currentMagic;
            float defense = Random.Range(1, 20) + bh.currentAgility;

            calc_hit = (effort > defense);
        } else {
            float effort = Random.Range(1, 20) + be.currentMagic;
            float defense = Random.Range(1, 20) + bh.currentAgility;

            calc_hit = (effort > defense);
        }

        return calc_hit;
    }
    //***Animation Methods***
    public virtual void animationMoveToSide() {

    }
    /// <summary>
    /// Like the other animation hooks, this does nothing unless a subclass overrides it; the
    /// movement coroutines call these hooks before each walk.
    /// </summary>
    public virtual void animationMoveToBack() {

    }
    public virtual void animationMoveToFront() {

    }
    public virtual void animationMoveToRow() {

    }
    public virtual void animationMoveToAttack() {

    }
    public virtual void animationMoveBackFromAttack() {

    }
    public virtual void animationSpell() {

    }
    public virtual void animationRanged() {

    }
    public virtual void animationMelee() {

    }
    public virtual void animationHeal() {

    }
    public virtual void animationEffect() {

    }
    public virtual void animationTakeDamage() {

    }
    public virtual void animationHealed() {

    }
    /// <summary>
    /// Unlike the other hooks, the default reports the death through BSM.displayMessage, so an
    /// override that skips base also drops that message.
    /// </summary>
    public virtual void animationDeath() {
        BSM.displayMessage(this.gameObject.GetComponent<EnemyStateMachine>().enemy.theName + " is Dead");
    }
}   
