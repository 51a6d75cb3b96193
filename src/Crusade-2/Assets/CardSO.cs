/*
 * Asset holding one card's stats; the menu offers these and manager copies their fields into CARD
 * instances.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName ="My Assets/Card")]
public class CardSO : ScriptableObject
{
    public string names;
    public float damage;
    public float heal;
    public float defence;
    public float weak;
    public bool stun;
    public bool effectEnemy;
}
