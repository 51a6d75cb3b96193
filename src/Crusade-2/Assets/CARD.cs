/*
 * Per-instance card stats, filled from a CardSO when decks are built.
 */
using UnityEngine;

public class CARD : MonoBehaviour
{
    public string names;
    public float damage;
    public float heal;
    public float defence;
    public float weak;
    public bool stun;
    public bool effectEnemy;

}
