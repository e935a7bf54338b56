/*
 * Empty MonoBehaviour; attaching it only marks a GameObject with this type.
 */
using UnityEngine;

public class BattleItem : MonoBehaviour{
}
