/*
 * Serializable record of one wound's body part, spot, weapon and position.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class Wound {
    public BodyType bodyType;
    public int woundLevel;
    public WeapenType weapentype;
    public Vector3 woundPosition;
}
