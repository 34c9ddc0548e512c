/*
 * Plain data record for one queued action: who acts, on whom, with which attack.
 */
using UnityEngine;

[System.Serializable]
[System.Obsolete]
public class HandleTurn
{
    public string Attacker;
    public string Type = "None";
    public GameObject AttackerGameObject;
    public GameObject AttackersTarget;

    public BaseAttack chossenAttack;
}
